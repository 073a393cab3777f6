using System;

namespace DifferenceEngine
{
    /// <summary>
    /// A list that the diff engine compares element by element.
    /// </summary>
    public interface IDiffList
    {
        int Count();
        IComparable GetByIndex(int index);
    }
}
