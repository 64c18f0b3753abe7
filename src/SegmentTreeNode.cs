/*
 * Builds a tree of track segments. Each node wraps one Segment and writes itself into that
 * segment's SegmentNode, so a segment can find its place in the tree. AddChild links parent and
 * child in both directions. RemoveChildrenExcept cuts the tree down to a single branch. Traverse
 * and GetLeaves walk down from any node that is passed in.
 */
using System.Collections.Generic;

public class SegmentTreeNode
{
    // this node's data (in this case each "node" is also the current tree's root)
    private Segment data;

	// this node's children
    private List<SegmentTreeNode> children;

	internal SegmentTreeNode Parent
	{
		get { return parent; }
	}

	internal List<SegmentTreeNode> Children
	{
		get { return children; }
	}
	
	private SegmentTreeNode parent;

    // constructor
	public SegmentTreeNode( Segment data )
    {
		this.data = data;
		// Constructing a node overwrites the segment's back-reference. A segment wrapped twice
		// points only to the newest node.
		this.data.SegmentNode = this;
		this.children = new List<SegmentTreeNode>();
    }

	// add a new child to the current node
    public SegmentTreeNode AddChild( Segment data )
    {
		SegmentTreeNode node = new SegmentTreeNode( data );
		node.parent = this;
        this.children.Add( node );

        return node;
    }

	// remove the child at the given index
    public void RemoveChildAt( int i )
    {
        this.children.RemoveAt( i );
    }

	// remove all the children except the given index
	public void RemoveChildrenExcept( int index )
	{
		// The child is fetched before Clear. An invalid index therefore throws and leaves the
		// children unchanged.
		SegmentTreeNode child = this.children[index];
		this.children.Clear();
		this.children.Add(child);
		child.parent = this;
	}

	// get the child node at the given index
    public SegmentTreeNode GetChild( int i )
    {
        // This is a linear count-down over the list. An index that is negative or past the end
        // returns null instead of throwing.
        foreach ( SegmentTreeNode n in children )
            if ( i-- == 0 )
                return n;

        return null;
    }

	// get the number of children
    public int GetChildCount()
    {
        return this.children.Count;
    }

	// get the current node's data
    public Segment GetData()
    {
        return this.data;
    }

	// traverse the tree
	public void Traverse( SegmentTreeNode node, TreeVisitor<Segment> visitor )
	{
		// Pre-order depth-first: the visitor sees a node's segment before any of its descendants.
		visitor.Invoke(node.data);
		foreach( SegmentTreeNode kid in node.children )
			this.Traverse(kid, visitor);
	}

	public void GetLeaves(SegmentTreeNode node, ref List<SegmentTreeNode> list)
	{
		// A node with no children counts as a leaf. Leaves are appended to the caller's list,
		// which is not cleared first.
		if( node.GetChildCount() <= 0 )
		{
			list.Add( node );
		}
		else
			foreach( SegmentTreeNode kid in node.children )
				this.GetLeaves(kid, ref list);
	}
}
