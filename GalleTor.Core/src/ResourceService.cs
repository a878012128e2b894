/*
 * Looks up localized strings and images from two resource sets embedded in this assembly, using
 * one culture shared across the application. The culture starts as the current thread's culture
 * when the class is first used. It can be replaced through ResourceCulture, and every later lookup
 * uses the new value. LocalizeList is a shared registry of ILacalizable objects, to which
 * instances such as RemindOperate add themselves.
 */
using System.Resources;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.Globalization;
using GalleTor.Core;

namespace GalleTor.Core
{
    public static class ResourceService
    {
        private static ResourceManager bitmapResourceManager;
        private static ResourceManager stringResourceManager;
        private static CultureInfo resourceCulture;
        private static List<ILacalizable> localizeList = new List<ILacalizable>();

        static ResourceService()
        {
            bitmapResourceManager = new ResourceManager("GalleTor.Core.BitmapResources", typeof(ResourceService).Assembly);
            stringResourceManager = new ResourceManager("GalleTor.Core.StringResources", typeof(ResourceService).Assembly);
            // Captured once; later changes to the thread's culture do not affect lookups.
            resourceCulture = Thread.CurrentThread.CurrentCulture;
        }

        public static CultureInfo ResourceCulture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static List<ILacalizable> LocalizeList
        {
            get { return localizeList; 
            
            }
        }

        public static string GetString(string key)
        {
            // ResourceManager returns null for a key found neither in this culture nor in its
            // fallbacks.
            return stringResourceManager.GetString(key, resourceCulture);
        }

        /// <summary>
        /// Gets a bitmap from the bitmap resources
        /// </summary>
        /// <param name="key">the bitmap key to search for</param>
        /// <returns>a <see cref="Bitmap"/> object with the specified
        /// bitmap</returns> 
       
        public static Bitmap GetBitmap(string key)
        {
            // GetObject gives null for an unknown key, which falls through to the final branch.
            object resource = bitmapResourceManager.GetObject(key, resourceCulture);
            if (resource is Bitmap)
            {
                return ((Bitmap)resource);
            }
            else if (resource is Icon)
            {
                // Icon resources are converted, so callers get a Bitmap whichever form was stored.
                return ((Icon)resource).ToBitmap();
            }
            else
            {
                return null;
            }
        }

        
        public static Icon GetIcon(string key)
        {
            object resource = bitmapResourceManager.GetObject(key, resourceCulture);
            if (resource is Icon)
            {
                return ((Icon)resource);
            }
            else if (resource is Bitmap)
            {
                // A stored Bitmap is turned into an icon through a native icon handle.
                return Icon.FromHandle(((Bitmap)resource).GetHicon());
            }
            else
            {
                return null;
            }
        }

    }
}
