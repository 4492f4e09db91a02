using System;

// PriorityQueue entry, sorted by ascending priority.
public class Node : IComparable
{
    public float priority;

    public int CompareTo(object obj)
    {
        return priority.CompareTo(((Node)obj).priority);
    }
}
