namespace nl.velnonix.kidsgeldwijs.login.helpers
{
    class LoginMonitor
    {
        private static LoginMonitor _instance;

        private bool _loggedIn = false;

        public event LoginStatusChanged LoginStatusChangedHandler;

        private LoginMonitor()
        {   
        }

        /// <summary>
        /// Lazily creates the single shared instance on first read, and every later read returns
        /// that same object.
        /// </summary>
        public static LoginMonitor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LoginMonitor();
                }

                return _instance;
            }
        }

        public bool IsLoggedIn
        {
            get { return _loggedIn; }
            set
            {
                // Raises the event only when the value actually changes and a handler is
                // subscribed; it fires before the field is assigned, so a handler reading
                // IsLoggedIn still sees the previous state.
                if (_loggedIn != value && LoginStatusChangedHandler != null)
                {
                    LoginStatusChangedHandler(value);
                }

                _loggedIn = value;
            }
        }
    }
}
