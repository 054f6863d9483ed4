// Stand-in for Android.App.Fragment and FragmentManager: transactions really add, replace and
// remove fragments in their containers, run their lifecycle with the activity's, and keep a back
// stack whose entries are undone when popped.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        internal int State;
        private LoaderManager _loaderManager;

        public Fragment()
        {
        }

        public Activity Activity { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        /// <summary>
        /// On Android, reading Resources on a detached fragment throws IllegalStateException. Here
        /// Activity is null instead, so the access throws NullReferenceException.
        /// </summary>
        public Resources Resources => Activity.Resources;
        public View View { get; internal set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }
        internal int ContainerId;
        internal bool InLayout;
        public bool IsAdded => Activity != null && FragmentManager != null && FragmentManager.Added.Contains(this);
        public bool IsHidden { get; internal set; }
        public LoaderManager LoaderManager => _loaderManager ??= new LoaderManager();

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public virtual void OnAttach(Activity activity)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        /// <summary>
        /// Android calls each fragment's OnSaveInstanceState when its activity saves state. This
        /// stub's FragmentManager never calls it.
        /// </summary>
        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }
    }

    [Flags]
    public enum PopBackStackFlags
    {
        None = 0,
        Inclusive = 1
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ActivityCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private readonly Activity _activity;
        private readonly List<BackStackRecord> _backStack = new List<BackStackRecord>();
        private readonly List<Action> _pending = new List<Action>();
        private int _state;
        private int _nextId;
        private bool _executing;
        private bool _popping;
        internal readonly List<Fragment> Added = new List<Fragment>();
        internal bool StateSaved;

        internal FragmentManager(Activity activity)
        {
            _activity = activity;
        }

        public interface IBackStackEntry
        {
            int Id { get; }
            string Name { get; }
        }

        public FragmentTransaction BeginTransaction()
        {
            return new BackStackRecord(this);
        }

        public int BackStackEntryCount => _backStack.Count;

        public IBackStackEntry GetBackStackEntryAt(int index) => _backStack[index];

        /// <summary>The fragment with this id, or the one added last to the container with this id.</summary>
        public Fragment FindFragmentById(int id)
        {
            // After the added fragments, Android also searches the active ones, such as fragments
            // removed onto the back stack. This stub looks only in Added, so those fragments give
            // null.
            for (int i = Added.Count - 1; i >= 0; i--)
            {
                if (Added[i].Id == id)
                {
                    return Added[i];
                }
            }
            return null;
        }

        public T FindFragmentById<T>(int id) where T : Fragment
        {
            return (T)FindFragmentById(id);
        }

        public void PopBackStack()
        {
            Enqueue(() => PopState(null, -1, PopBackStackFlags.None));
        }

        public void PopBackStack(string name, PopBackStackFlags flags)
        {
            Enqueue(() => PopState(name, -1, flags));
        }

        public void PopBackStack(int id, PopBackStackFlags flags)
        {
            if (id < 0)
            {
                throw new Java.Lang.IllegalArgumentException("Bad id: " + id);
            }
            Enqueue(() => PopState(null, id, flags));
        }

        public bool PopBackStackImmediate()
        {
            // Android's PopBackStackImmediate and PopBackStack throw IllegalStateException once
            // the state has been saved. This stub does not check StateSaved when popping.
            ExecutePendingTransactions();
            return PopState(null, -1, PopBackStackFlags.None);
        }

        /// <summary>Runs the committed transactions and pops now instead of after the current work.</summary>
        public bool ExecutePendingTransactions()
        {
            if (_executing)
            {
                throw new Java.Lang.IllegalStateException("Recursive entry to executePendingTransactions");
            }
            bool any = false;
            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    Action next = _pending[0];
                    _pending.RemoveAt(0);
                    next();
                    any = true;
                }
            }
            finally
            {
                _executing = false;
            }
            return any;
        }

        internal void Enqueue(Action action)
        {
            _pending.Add(action);
            new Handler().Post(() =>
            {
                if (!_executing)
                {
                    ExecutePendingTransactions();
                }
            });
        }

        internal int Commit(BackStackRecord record, bool allowStateLoss)
        {
            if (StateSaved && !allowStateLoss)
            {
                throw new Java.Lang.IllegalStateException("Can not perform this action after onSaveInstanceState");
            }
            // Android frees back stack indices when entries are popped and hands them out again.
            // This stub's ids only ever grow.
            int id = record.AddToBackStackRequested ? _nextId++ : -1;
            record.Id = id;
            Enqueue(() => Run(record));
            return id;
        }

        private void Run(BackStackRecord record)
        {
            record.Execute();
            if (record.AddToBackStackRequested)
            {
                _backStack.Add(record);
            }
        }

        private bool PopState(string name, int id, PopBackStackFlags flags)
        {
            if (_backStack.Count == 0)
            {
                return false;
            }
            int index;
            if (name == null && id < 0)
            {
                index = (flags & PopBackStackFlags.Inclusive) != 0 ? 0 : _backStack.Count - 1;
            }
            else
            {
                index = _backStack.FindLastIndex(r => name != null ? r.Name == name : r.Id == id);
                if (index < 0)
                {
                    return false;
                }
                if ((flags & PopBackStackFlags.Inclusive) != 0)
                {
                    // Entries of the same name or id below it go too.
                    while (index > 0 && (name != null ? _backStack[index - 1].Name == name : _backStack[index - 1].Id == id))
                    {
                        index--;
                    }
                }
                else
                {
                    index++;
                }
            }
            if (index >= _backStack.Count)
            {
                return false;
            }
            // As on Android, fragments that popping brings back are brought up to the
            // activity's state only after the last entry is undone.
            _popping = true;
            for (int i = _backStack.Count - 1; i >= index; i--)
            {
                BackStackRecord record = _backStack[i];
                _backStack.RemoveAt(i);
                record.Undo();
            }
            _popping = false;
            foreach (Fragment fragment in Added.ToList())
            {
                MoveToState(fragment, _state);
            }
            return true;
        }

        // Adding and removing fragments

        internal void AddFragment(Fragment fragment, int containerId, string tag)
        {
            if (Added.Contains(fragment))
            {
                throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            }
            fragment.ContainerId = containerId;
            fragment.Id = containerId;
            // Android throws IllegalStateException when a fragment that already has a tag is added
            // with a different one. This stub simply overwrites the tag.
            fragment.Tag = tag ?? fragment.Tag;
            fragment.IsHidden = false;
            Added.Add(fragment);
            if (!_popping)
            {
                MoveToState(fragment, _state);
            }
        }

        /// <summary>
        /// A fragment removed by a transaction on the back stack keeps its instance state
        /// (created, without a view) so that popping the entry can bring it back.
        /// </summary>
        internal void RemoveFragment(Fragment fragment, bool inBackStack = false)
        {
            if (!Added.Remove(fragment))
            {
                return;
            }
            MoveToState(fragment, inBackStack ? Created : Initializing);
        }

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            fragment.IsHidden = hidden;
            if (fragment.View != null)
            {
                fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            }
            // Android calls OnHiddenChanged only when the hidden state actually changes. This stub
            // calls it on every hide and show, even when nothing changes.
            fragment.OnHiddenChanged(hidden);
        }

        internal IEnumerable<Fragment> InContainer(int containerId)
        {
            return Added.Where(f => f.ContainerId == containerId && !f.InLayout).ToList();
        }

        /// <summary>A fragment declared in a layout: created, given its view at once, and kept with the activity.</summary>
        internal View InflateFragment(Type type, IAttributeSet attrs, ViewGroup parent)
        {
            var fragment = (Fragment)Activator.CreateInstance(type);
            string id = attrs.GetAttributeValue(null, "id");
            fragment.Id = id == null ? parent.Id : LayoutInflater.ResolveId(id);
            fragment.ContainerId = parent.Id;
            fragment.InLayout = true;
            Added.Add(fragment);
            Attach(fragment);
            fragment.OnCreate(null);
            fragment.State = Created;
            View view = fragment.OnCreateView(_activity.LayoutInflater, parent, null);
            fragment.View = view;
            fragment.OnViewCreated(view, null);
            if (view.Id == -1)
            {
                view.Id = fragment.Id;
            }
            // The rest of its lifecycle follows the activity's.
            MoveToState(fragment, _state);
            return view;
        }

        private void Attach(Fragment fragment)
        {
            fragment.Activity = _activity;
            fragment.FragmentManager = this;
            fragment.OnAttach(_activity);
        }

        internal void DispatchState(int state)
        {
            _state = state;
            foreach (Fragment fragment in Added.ToList())
            {
                MoveToState(fragment, state);
            }
        }

        private void MoveToState(Fragment f, int newState)
        {
            while (f.State < newState)
            {
                switch (f.State)
                {
                    case Initializing:
                        Attach(f);
                        f.OnCreate(null);
                        f.State = Created;
                        break;
                    case Created:
                        if (!f.InLayout)
                        {
                            ViewGroup container = f.ContainerId != 0 ? (ViewGroup)_activity.FindViewById(f.ContainerId) : null;
                            if (f.ContainerId != 0 && container == null)
                            {
                                throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + f.ContainerId.ToString("x") + " (" + Names(f.ContainerId) + ") for fragment " + f.GetType().Name);
                            }
                            View view = f.OnCreateView(_activity.LayoutInflater, container, null);
                            f.View = view;
                            if (view != null)
                            {
                                f.OnViewCreated(view, null);
                                if (f.IsHidden)
                                {
                                    view.Visibility = ViewStates.Gone;
                                }
                                container?.AddView(view);
                            }
                        }
                        f.OnActivityCreated(null);
                        f.State = ActivityCreated;
                        break;
                    case ActivityCreated:
                        f.OnStart();
                        f.State = Started;
                        break;
                    case Started:
                        f.OnResume();
                        f.State = Resumed;
                        break;
                }
            }
            while (f.State > newState)
            {
                switch (f.State)
                {
                    case Resumed:
                        f.OnPause();
                        f.State = Started;
                        break;
                    case Started:
                        f.OnStop();
                        f.State = ActivityCreated;
                        break;
                    case ActivityCreated:
                        f.OnDestroyView();
                        if (f.View != null && f.View.Parent is ViewGroup parent)
                        {
                            parent.RemoveView(f.View);
                        }
                        f.View = null;
                        f.State = Created;
                        break;
                    case Created:
                        f.OnDestroy();
                        f.OnDetach();
                        f.Activity = null;
                        // As on Android, a fragment no longer kept by the manager forgets its place.
                        f.Id = f.ContainerId = 0;
                        f.State = Initializing;
                        break;
                }
            }
        }

        private static string Names(int id)
        {
            return Android.Runtime.ResourceIdManager.TryGet(id, out _, out string name) ? name : "unknown";
        }
    }

    public abstract class FragmentTransaction : Java.Lang.Object
    {
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Add(Fragment fragment, string tag);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Remove(Fragment fragment);
        public abstract FragmentTransaction Hide(Fragment fragment);
        public abstract FragmentTransaction Show(Fragment fragment);
        public abstract FragmentTransaction AddToBackStack(string name);
        public abstract FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit);
        public abstract FragmentTransaction SetCustomAnimations(int enter, int exit);
        public abstract int Commit();
        public abstract int CommitAllowingStateLoss();
    }

    /// <summary>A transaction's operations; popped from the back stack, they are undone in reverse.</summary>
    internal sealed class BackStackRecord : FragmentTransaction, FragmentManager.IBackStackEntry
    {
        private readonly FragmentManager _manager;
        private readonly List<Op> _ops = new List<Op>();
        private bool _committed;

        private enum Cmd
        {
            Add,
            Replace,
            Remove,
            Hide,
            Show
        }

        private sealed class Op
        {
            public Cmd Cmd;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public List<Fragment> Removed = new List<Fragment>();
        }

        public BackStackRecord(FragmentManager manager)
        {
            _manager = manager;
        }

        public int Id { get; set; } = -1;
        public string Name { get; private set; }
        public bool AddToBackStackRequested { get; private set; }

        private FragmentTransaction Do(Cmd cmd, Fragment fragment, int containerId = 0, string tag = null)
        {
            if (fragment == null)
            {
                throw new Java.Lang.NullPointerException("Attempt to " + cmd + " a null fragment");
            }
            if (containerId != 0 && fragment.Id != 0 && fragment.Id != containerId)
            {
                throw new Java.Lang.IllegalStateException("Can't change container ID of fragment " + fragment.GetType().Name + ": was " + fragment.Id + " now " + containerId);
            }
            _ops.Add(new Op { Cmd = cmd, Fragment = fragment, ContainerId = containerId, Tag = tag });
            return this;
        }

        public override FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(Cmd.Add, fragment, containerViewId);
        public override FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Add, fragment, containerViewId, tag);
        public override FragmentTransaction Add(Fragment fragment, string tag) => Do(Cmd.Add, fragment, 0, tag);
        /// <summary>
        /// Android's Replace throws IllegalArgumentException for container id 0. This stub accepts
        /// it and replaces among the fragments that were added without a container.
        /// </summary>
        public override FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(Cmd.Replace, fragment, containerViewId);
        public override FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Replace, fragment, containerViewId, tag);
        public override FragmentTransaction Remove(Fragment fragment) => Do(Cmd.Remove, fragment);
        public override FragmentTransaction Hide(Fragment fragment) => Do(Cmd.Hide, fragment);
        public override FragmentTransaction Show(Fragment fragment) => Do(Cmd.Show, fragment);

        public override FragmentTransaction AddToBackStack(string name)
        {
            AddToBackStackRequested = true;
            Name = name;
            return this;
        }

        /// <summary>
        /// Both overloads ignore their animation ids. Android plays the given enter, exit and pop
        /// animations, while this stub changes views at once.
        /// </summary>
        public override FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public override FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public override int Commit() => CommitInternal(false);
        public override int CommitAllowingStateLoss() => CommitInternal(true);

        private int CommitInternal(bool allowStateLoss)
        {
            if (_committed)
            {
                throw new Java.Lang.IllegalStateException("commit already called");
            }
            _committed = true;
            return _manager.Commit(this, allowStateLoss);
        }

        public void Execute()
        {
            foreach (Op op in _ops)
            {
                switch (op.Cmd)
                {
                    case Cmd.Add:
                        _manager.AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case Cmd.Replace:
                        op.Removed.Clear();
                        foreach (Fragment old in _manager.InContainer(op.ContainerId))
                        {
                            if (old == op.Fragment)
                            {
                                continue;
                            }
                            op.Removed.Add(old);
                            _manager.RemoveFragment(old, AddToBackStackRequested);
                        }
                        if (!_manager.Added.Contains(op.Fragment))
                        {
                            _manager.AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        }
                        break;
                    case Cmd.Remove:
                        _manager.RemoveFragment(op.Fragment, AddToBackStackRequested);
                        break;
                    case Cmd.Hide:
                        _manager.SetHidden(op.Fragment, true);
                        break;
                    case Cmd.Show:
                        _manager.SetHidden(op.Fragment, false);
                        break;
                }
            }
        }

        public void Undo()
        {
            for (int i = _ops.Count - 1; i >= 0; i--)
            {
                Op op = _ops[i];
                switch (op.Cmd)
                {
                    case Cmd.Add:
                        _manager.RemoveFragment(op.Fragment);
                        break;
                    case Cmd.Replace:
                        _manager.RemoveFragment(op.Fragment);
                        foreach (Fragment old in op.Removed)
                        {
                            _manager.AddFragment(old, op.ContainerId, old.Tag);
                        }
                        break;
                    case Cmd.Remove:
                        _manager.AddFragment(op.Fragment, op.Fragment.ContainerId, op.Fragment.Tag);
                        break;
                    case Cmd.Hide:
                        _manager.SetHidden(op.Fragment, false);
                        break;
                    case Cmd.Show:
                        _manager.SetHidden(op.Fragment, true);
                        break;
                }
            }
        }
    }
}

namespace Java.Lang
{
    public class NullPointerException : RuntimeException
    {
        public NullPointerException(string message) : base(message)
        {
        }
    }
}
