using System;
using System.Collections;
using Nini.Util;

namespace Nini.Ini
{
    /// <summary>
    /// Represents a [Section].
    /// </summary>
    public class IniSection
    {
        /// <summary>
        /// An OrderedList keyed by name holds both keys and comment lines; GetItem(index) depends
        /// on that insertion order.
        /// </summary>
        private string name = "";
        private string comment;
        private int commentCount = 0;
        private OrderedList configList = new OrderedList();

        /// <summary>
        /// Creates a new IniSection object.
        /// </summary>
        /// <param name="name">The section's name.</param>
        /// <param name="comment">The comment for this section.</param>
        public IniSection(string name, string comment)
        {
            this.name = name;
            this.comment = comment;
        }

        /// <summary>
        /// Creates a new IniSection object.
        /// </summary>
        /// <param name="name">The section's name.</param>
        public IniSection(string name)
          : this(name, null) {}

        /// <summary>
        /// Gets the name of this section.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets the comment of this section.
        /// </summary>
        public string Comment
        {
            get { return this.comment; }
        }

        /// <summary>
        /// Gets the number of config items in this section.
        /// </summary>
        public int ItemCount
        {
            get { return this.configList.Count; }
        }

        /// <summary>
        /// Gets a config items value by key.
        /// </summary>
        /// <param name="key">The key to get the value from.</param>
        public string GetValue(string key)
        {
            string val = null;

            // Lookup uses the exact key as stored; callers needing case-insensitive access must
            // first find the real key through GetKeys.
            if (Contains(key))
            {
                IniItem item = (IniItem)configList[key];

                val = item.Value;
            }

            return val;
        }

        /// <summary>
        /// Gets a config item.
        /// </summary>
        /// <param name="index">The index of the config item.</param>
        public IniItem GetItem(int index)
        {
            return (IniItem)configList[index];
        }

        /// <summary>
        /// Gets a string array containing all the keys in this ConfigBase.
        /// </summary>
        public string[] GetKeys()
        {
            ArrayList keys = new ArrayList();
            IniItem item = null;
            int i;

            for (i = 0; i < configList.Count; i++)
            {
                item = (IniItem)configList[i];

                // Comment and blank lines are stored as IniType.Empty items and are left out of
                // the returned keys.
                if (item.Type == IniType.Key)
                    keys.Add(item.Name);
            }

            string[] list = new string[keys.Count];

            keys.CopyTo(list, 0);

            return list;
        }

        /// <summary>
        /// Checks for a key's existence.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns>true if the key is found, false if not.</returns>
        public bool Contains(string key)
        {
            return (configList[key] != null);
        }

        /// <summary>
        /// Either adds the key and value specified, or changes the
        /// value of an existing key.
        /// </summary>
        /// <param name="key">The key to set the value of.</param>
        /// <param name="value">The value to set for the key.</param>
        /// <param name="comment">The comment to set for this key.</param>
        public void Set(string key, string value, string comment)
        {
            IniItem item = null;

            // Setting an existing key replaces both its value and its comment, and keeps its
            // position.
            if (Contains(key))
            {
                item = (IniItem)configList[key];
                item.Value = value;
                item.Comment = comment;
            }
            else
            {
                item = new IniItem(key, value, IniType.Key, comment);

                configList.Add(key, item);
            }
        }

        /// <summary>
        /// Either adds the key and value specified, or changes the
        /// value of an existing key.
        /// </summary>
        /// <param name="key">The key to set the value of.</param>
        /// <param name="value">The value to set for the key.</param>
        public void Set(string key, string value)
        {
            Set(key, value, null);
        }

        /// <summary>
        /// Either adds a comment, or changes the value of an existing comment.
        /// </summary>
        /// <param name="comment">The comment to set for this section.</param>
        public void Set(string comment)
        {
            // Comment items get the unique keys "#comment0", "#comment1" and so on, so adding
            // several never collides.
            string name = "#comment" + commentCount;

            IniItem item = new IniItem(name, null, IniType.Empty, comment);

            configList.Add(name, item);

            commentCount++;
        }

        /// <summary>
        /// Creates a new empty line.
        /// </summary>
        public void Set()
        {
            Set(null);
        }

        /// <summary>
        /// Removes an existing value by key from the config.
        /// </summary>
        /// <param name="key">The key of the value to remove.</param>
        public void Remove(string key)
        { 
            if (Contains(key))
                configList.Remove(key);
        }
    }
}
