/*
 * Keeps a collection of file system objects in one private generic List created by the
 * constructor, and every member passes straight through to that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NorveTor.FTP
{
    /// <summary>
    /// FtpFileSystemObject here is the class's own type parameter, not a fixed type, so any element
    /// type can be stored.
    /// </summary>
    public class FtpFileSystemObjectList<FtpFileSystemObject> : IEnumerable
    {
        private List<FtpFileSystemObject> _fsoList;

        public FtpFileSystemObjectList()
        {
            this._fsoList = new List<FtpFileSystemObject>();
        }

        public void Add(FtpFileSystemObject fso)
        {
            this._fsoList.Add(fso);
        }

        public void Clear()
        {
            this._fsoList.Clear();
        }

        public bool Contains(FtpFileSystemObject fso)
        {
            return this._fsoList.Contains(fso);
        }

        /// <summary>
        /// Hands back the list's enumerator as a non-generic IEnumerator, so foreach yields
        /// object-typed items.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this._fsoList.GetEnumerator();
        }

        public int Count
        {
            get { return this._fsoList.Count; }
        }

        /// <summary>
        /// Removes only the first equal item, and ignores an item that is absent.
        /// </summary>
        public void Remove(FtpFileSystemObject fso)
        {
            this._fsoList.Remove(fso);
        }

        public FtpFileSystemObject[] ToArray()
        {
            return this._fsoList.ToArray();
        }
    }
}
