/*
 * Copies the string into a char array once and serves its length and characters by position
 * through IDiffList.
 */
using System;

namespace DifferenceEngine
{
    public class DiffList_CharData : IDiffList
    {
        public DiffList_CharData(string charData)
        {
            _charList = charData.ToCharArray();
        }

        public int Count()
        {
            return _charList.Length;
        }

        public IComparable GetByIndex(int index)
        {
            // The char is boxed as an IComparable; an index outside 0..Count()-1 throws
            // IndexOutOfRangeException.
            return _charList[index];
        }

        private char[] _charList;
    }
}
