using System;
using System.Collections.Generic;

using Android.Graphics.Drawables;

namespace nl.velnonix.kidsgeldwijs.main.helpers{
	/// <summary>
	/// Grows without limit: entries are never removed, so each distinct path keeps its drawable
	/// alive for the cache's lifetime.
	/// </summary>
	class SimpleImageCache{
		Dictionary<String, Drawable> _imageCache;

		public SimpleImageCache(){
			this._imageCache = new Dictionary<string, Drawable>();
		}

		public Drawable GetDrawable (string path){
			Drawable drawable;
			//if the path to the image is cached then return the drawable
			if(!this._imageCache.TryGetValue(path, out drawable)){
				// A failed load is cached as well, so later calls for that path return the same
				// result without retrying.
				drawable = Drawable.CreateFromPath(path);
				this._imageCache.Add(path, drawable);
			}
			return drawable;
		}
	}
}
