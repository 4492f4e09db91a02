using System;
using System.Collections;

/// <summary>
/// Keeps Node objects in an ArrayList that is sorted after every Push and Remove, so First returns
/// the smallest node by Node's own ordering. ArrayList.Sort needs Node to implement IComparable.
/// </summary>
public class PriorityQueue
{
    private ArrayList nodes = new ArrayList();

    public int Length
    {
        get { return this.nodes.Count; }
    }

    public bool Contains(object node)
    {
        return this.nodes.Contains(node);
    }

    public Node First()
    {
        if (this.nodes.Count > 0)
        {
            return (Node)this.nodes[0];
        }
        // An empty queue returns null rather than throwing.
        return null;
    }
    public void Push(Node node)
    {
        this.nodes.Add(node);
        this.nodes.Sort();
    }

    public void Remove(Node node)
    {
        this.nodes.Remove(node);
        //Ensure the list is sorted
        this.nodes.Sort();
    }
}
