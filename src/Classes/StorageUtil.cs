/*
 * Thin wrapper over the application's IsolatedStorageSettings for writing, reading and testing
 * keys.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;

namespace HolidayCalender.Classes
{
    public class StorageUtil
    {
        private static IsolatedStorageSettings storageSettings = IsolatedStorageSettings.ApplicationSettings;      

        public static void AddOrUpdateStoragInfo<T>(T value, string key)
        {
            // Uses the indexer when the key exists, because Add would throw for a duplicate key.
            if (storageSettings.Contains(key))
            {
                storageSettings[key] = value;
                return;
            }
            storageSettings.Add(key,value);
        }

        public static Object GetStoragInfo(string key)
        {
            if (storageSettings.Contains(key))
            {
                return storageSettings[key];
            }
            // Missing keys return null, and callers cast the object themselves.
            return null;
        }

        public static bool IsContainsProperty(string key)
        {
            return storageSettings.Contains(key);
        }
    }
}
