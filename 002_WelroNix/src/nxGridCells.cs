/*
 * Holds one grid row as a list of cells and provides a generic tree node that can find any
 * descendant by its flat depth-first position. A row forwards value changes of cells assigned
 * through its indexer as its own OnCellChanged event. Each tree node keeps three pieces of shared
 * state: a count of itself plus all its descendants, a sorted list of the child positions that
 * have children of their own, and per-child ids that rise with list position. ChildIndex
 * binary-searches those ids. AbsoluteIndex and Locate use the counts and branch positions to map
 * between a node and its flat position. BeginUpdate and EndUpdate on the root defer rebuilding the
 * branch lists and ids until the last lock is released.
 */
using System.Collections.Generic;
using System.Drawing;
using System;
using WelroNix;

namespace WelroNix
{
    /// <summary>
    /// A list of cells forming one grid row; it tracks a current and a selected cell index, and
    /// raises an event when a hooked cell's value changes.
    /// </summary>
    [Serializable]
    public class nxGridCells : List<nxGridCell>
    {
        /// <summary>
        /// Maps each public instance property of nxGridCell except Value to a name="{0}" template;
        /// it is filled once per type by the static constructor and read by ToString.
        /// </summary>
        static Dictionary<System.Reflection.PropertyInfo, string> props =
            new Dictionary<System.Reflection.PropertyInfo, string>();

        static nxGridCells()
        {
          props.Clear();
          System.Reflection.PropertyInfo[] _plist =
            typeof(nxGridCell).GetProperties(
            System.Reflection.BindingFlags.Public|
            System.Reflection.BindingFlags.Instance);
          // Value is left out, so the templates describe only the cell's other properties.
          foreach (System.Reflection.PropertyInfo _prop in _plist)
            if (!_prop.Name.Equals("Value"))
              props.Add(_prop,_prop.Name + "=\"{0}\"");
        }

        public delegate void CellChangedEvent(object sender, EventArgs e);
        public event CellChangedEvent OnCellChanged;

        public delegate void RowChangedEvent(object sender, EventArgs e);
        public event RowChangedEvent OnRowChanged;

        nxGridRow fRow;
        public nxGridRow Row
        {
            get { return fRow; }
            set { fRow = value; }
        }

        /// <summary>
        /// Gets or Sets a Cell within a Row
        /// </summary>
        /// <param name="column">The Column Index
        /// to Access the Cell</param>
        /// <returns>The Cell
        /// at the Column Index</returns>
        public new nxGridCell this[int column]
        {
            get { return base[column]; }
            set
            {
                base[column] = value;
                // Only cells assigned through this indexer are hooked to DoCellChanged; cells
                // added by AddCell, InsertCell or Add(name, value) are not hooked here.
                base[column].OnValueChanged +=
                  new EventHandler(DoCellChanged);
            }
        }

        /// <summary>
        /// Appends a new cell holding value. The first cell of an empty row is flagged as first.
        /// </summary>
        public void AddCell(object value)
        {
          nxGridCell cell = new nxGridCell();
          cell.Value = value;
          Add(cell);
          // Count is 1 only when the row was empty before this Add, so the flag goes to the first
          // cell ever appended.
          if (this.Count == 1)
          {
            cell.fisfirst = true;
          }
        }

        public void AddCell(object value,Color color)
        {
          nxGridCell cell = new nxGridCell();
          cell.Value = value;
          cell.BackColor = color;
          Add(cell);
          if (this.Count == 1)
          {
            cell.fisfirst = true;
          }
        }
        /// <summary>
        /// Inserts a coloured cell at index; List.Insert throws when index is negative or greater
        /// than Count. The first-cell flag is set only when inserting at position 0.
        /// </summary>
        public void InsertCell(int index, object value, Color color)
        {
          nxGridCell cell = new nxGridCell();
          cell.Value = value;
          cell.BackColor = color;
          Insert(index,cell);
          if (index == 0)
            cell.fisfirst = true;
        }

        /// <summary>
        /// Builds "&lt;Row " followed by each cached property template as it stands, then "&gt;";
        /// the order follows the dictionary's enumeration.
        /// </summary>
        public override string ToString()
        {
          string result = "<Row ";
          foreach (System.Reflection.PropertyInfo _prop in props.Keys)
            result += props[_prop];
          return result + ">";
        }
        /// <summary>
        /// Implements an Event Handler
        /// for the value object. Must Raise
        /// the OnCellChanged Event
        /// </summary>
        /// <param name="sender">The Sender Object</param>
        /// <param name="e">The Event Arguments</param>
        internal virtual void DoCellChanged(
          object sender, EventArgs e)
        {
            // Re-raises a cell's change with this row as the sender, passing the cell's event
            // arguments on unchanged.
            if (OnCellChanged != null)
                OnCellChanged(this, e);
        }

        /// <summary>
        /// Removes the Cell at the
        /// given column
        /// </summary>
        /// <param name="index">The Column Index</param>
        internal void RemoveCell(int index)
        {
            //
            //  Free the Value
            //
            this[index].Value = null;

            //
            //  And Remove the Cell
            //
            this.RemoveAt(index);

        }

        protected virtual void DoRowChanged(EventArgs e)
        {
            if (OnRowChanged != null)
                OnRowChanged(this, e);
        }

        int FCurrentIndex = -1;
        int FSelectedIndex = -1;
        string FSameText;

        /// <summary>
        /// The index of the row's current (focused) cell, -1 for none.
        /// </summary>
        public int CurrentIndex
        {
            get { return FCurrentIndex; }
            set { FCurrentIndex = value; }
        }

        /// <summary>
        /// The index of the row's selected cell, -1 for none.
        /// </summary>
        public int SelectedIndex
        {
            get { return FSelectedIndex; }
            set { FSelectedIndex = value; }
        }

        /// <summary>
        /// A text the row's cells share; the CSV writer keeps it across its trimming of the row.
        /// </summary>
        public string SameText
        {
            get { return FSameText; }
            set { FSameText = value; }
        }

        /// <summary>
        /// Adds a cell with a name and a value, owned by this row.
        /// </summary>
        public void Add(string name, object value)
        {
            // Appending is an insert at Count, so on an empty row the new cell lands at index 0
            // and gets the first-cell flag.
            AddAt(Count, name, value);
        }

        /// <summary>
        /// Inserts a cell with a name and a value at index, owned by this row.
        /// </summary>
        public void AddAt(int index, string name, object value)
        {
            // The cell is given this row through its constructor, unlike AddCell and InsertCell,
            // which use the parameterless constructor.
            nxGridCell cell = new nxGridCell(this, value);
            cell.Name = name;
            Insert(index, cell);
            if (index == 0)
                cell.fisfirst = true;
        }

        /// <summary>
        /// The first cell called name, or null when none is.
        /// </summary>
        public nxGridCell this[string name]
        {
            get { return Find(cell => cell.Name == name); }
        }

        /// <summary>
        /// Makes the cell at index the current one, or none when index is out of range.
        /// </summary>
        public void SetCurrent(int index)
        {
            // Out-of-range values collapse to -1 rather than throwing; with 3 cells, SetCurrent(2)
            // stores 2, while SetCurrent(3) or SetCurrent(-5) stores -1.
            FCurrentIndex = (index > -1 && index < Count) ? index : -1;
        }
    }

    /// <summary>
    /// A tree node with a payload. It keeps subtree sizes, branch positions and ordered child ids
    /// consistent across adds, inserts, removes and swaps, so that positions can be computed
    /// without walking every node.
    /// </summary>
    public class nxTreeNode<T>
    {
      #region private class NodeComparer
      /// <summary>
      /// Orders nodes by UniqueId. ChildIndex relies on this for its binary search, which works
      /// only while the children's ids ascend in list order.
      /// </summary>
      private class NodeComparer : IComparer<nxTreeNode<T>>
      {
        public int Compare(nxTreeNode<T> x, nxTreeNode<T> y)
        {
          return x.UniqueId.CompareTo(y.UniqueId);
        }
      }
      #endregion

      //
      // Fields
      //
      #region Fields
      #region private int fUpdateLocks
      private int fUpdateLocks = 0;
      #endregion
      #region private T fPayload
      private T fPayload;
      #endregion
      #region internal List<int> fBranches
      /// <summary>
      /// Sorted positions in fChildNodes of the children that have children themselves; Locate,
      /// ComputedAbsoluteIndex and DumpTree skip over whole subtrees using these.
      /// </summary>
      internal List<int> fBranches = new List<int>(8);
      #endregion
      #region internal long fUniqueId
      /// <summary>
      /// Set from the parent's fIdSeed or by renumbering; -1 until the node is attached.
      /// </summary>
      internal long fUniqueId = -1;
      #endregion
      #region private List<nxTreeNode<T>> fChildNodes
      /// <summary>
      /// Stays null until the first child arrives and is reset to null when the last child is
      /// removed; ChildCount and HasChildren treat null as empty.
      /// </summary>
      private List<nxTreeNode<T>> fChildNodes = null;
      #endregion
      #region private long fIdSeed
      /// <summary>
      /// The next id AddChild hands to an appended child; renumbering and emptying the list reset
      /// it.
      /// </summary>
      private long fIdSeed = 0;
      #endregion
      #region private int fNodeCount
      /// <summary>
      /// Counts this node plus all its descendants, so a leaf is 1.
      /// </summary>
      private int fNodeCount = 1;
      #endregion
      #region private nxTreeNode<T> fParent
      private nxTreeNode<T> fParent = null;
      #endregion
      #endregion

      //
      // Constructors
      //
      #region Constructors
      public nxTreeNode()
      {

      }
      public nxTreeNode(T Payload)
      {
        this.fPayload = Payload;
      }
      /// <summary>
      /// Copies only the payload; the new node starts with no parent, no children and id -1.
      /// </summary>
      public nxTreeNode(nxTreeNode<T> previous)
      {
        this.fPayload = previous.fPayload;
      }
      #endregion

      //
      // Properties
      //
      #region Properties
      #region public int AbsoluteIndex
      public int AbsoluteIndex
      {
        // The depth-first position from the root, with the root at 0: a root with children c0 (two
        // children), c1 and c2 gives c0 1, its children 2 and 3, c1 4, and c2 5.
        get { return ComputedAbsoluteIndex - 1; }
      }
      #endregion
      #region public int ChildCount
      public int ChildCount
      {
        get { return (fChildNodes != null ? fChildNodes.Count : 0); }
      }
      #endregion
      #region public int ChildIndex
      public int ChildIndex
      {
        get
        {
          // BinarySearch returns a negative number when the node's id is not found among the
          // siblings; callers such as NextSibling check for this.
          return (Parent == null ? 0 :
            Parent.fChildNodes.BinarySearch(this,new NodeComparer()));
        }
      }
      #endregion
      #region public List<TreeNode<T>> Children
      public List<nxTreeNode<T>> Children
      {
        // The getter creates an empty list on first read, so it never returns null. The setter
        // replaces the list as given, without touching NodeCount, fBranches, ids or parent links.
        get { return fChildNodes ?? (fChildNodes = new List<nxTreeNode<T>>()); }
        set { fChildNodes = value; }
      }
      #endregion
      #region private int ComputedAbsoluteIndex
      /// <summary>
      /// Returns 1 + the child index + the parent's value + the sizes of the earlier sibling
      /// subtrees. For c2 above: 1 + 2 = 3, plus the root's 1 gives 4, plus c0's 3 - 1 = 2
      /// descendants gives 6, so AbsoluteIndex is 5.
      /// </summary>
      private int ComputedAbsoluteIndex
      {
        get
        {
          int result = 1, ndx = 0;
          if (hasParent)
          {
            ndx = ChildIndex;
            result += ndx;
          }

          if (hasParent)
          {
            result += Parent.ComputedAbsoluteIndex;

            // fBranches is sorted, so the first branch at or after this node's position ends the
            // loop.
            foreach (int i in Parent.fBranches)
              if (i < ndx)
                result += (Parent.Children[i].NodeCount - 1);
              else
                break;
          }
          return result;
        }
      }
      #endregion

      #region public nxTreeNode<T> this[int index]
      public nxTreeNode<T> this[int index]
      {
        get
        {
          // An out-of-range read writes a debug message and yields null instead of throwing.
          if (HasChildren && index >= 0 && index < fChildNodes.Count)
            return fChildNodes[index];
          else
            System.Diagnostics.Debug.WriteLine("Index out of bounds");
          return null;
        }
        set
        {
          // An out-of-range write is ignored apart from the debug message. An in-range write
          // replaces the slot without adjusting counts, ids or the new node's parent.
          if (HasChildren && index >= 0 && index < fChildNodes.Count)
            fChildNodes[index] = value;
          else
            System.Diagnostics.Debug.WriteLine("Index out of bounds");
          return;
        }
      }
      #endregion

      #region public bool HasChildren
      public bool HasChildren
      {
        get { return (fChildNodes != null && fChildNodes.Count > 0); }
      }
      #endregion
      #region public bool hasParent
      public bool hasParent
      {
        get { return (Parent != null); }
      }
      #endregion
      #region public int Level
      public int Level
      {
        get
        {
          int result = 0;
          nxTreeNode<T> _node = this;
          while (_node.hasParent)
          {
            _node = _node.Parent;
            result++;
          }
          return result;
        }
      }
      #endregion
      #region public nxTreeNode<T> NextSibling
      public nxTreeNode<T> NextSibling
      {
        get
        {
          if (hasParent)
          {
            int ndx = ChildIndex;
            // Also rejects a negative (not found) result from ChildIndex before it is used as a
            // list position.
            if (ndx >= 0 && ndx < (Parent.ChildCount - 1))
              return Parent.Children[ndx + 1];
          }
          return null;
        }
      }
      #endregion
      #region public int NodeCount
      public int NodeCount
      {
        get { return fNodeCount; }
        set
        {
          // Assigning to the parent's NodeCount re-enters this setter there, so the same delta
          // climbs level by level up to the root. A zero delta stops the climb.
          int delta = value - fNodeCount;
          if (delta != 0)
          {
            fNodeCount = value;
            nxTreeNode<T> _parent = this;
            if (hasParent)
            {
              _parent = Parent;
              _parent.NodeCount += delta;
            }
          }
        }
      }
      #endregion
      #region public TreeNode<T> Parent
      public nxTreeNode<T> Parent
      {
        get { return fParent; }
        set {
          // ChildIndex is read before fParent is cleared because it searches the parent's list.
          // Only the branch entry is dropped; the node stays in the parent's Children.
          if (value == null && hasParent)
            Parent.fBranches.Remove(ChildIndex);
          fParent = value;
        }
      }
      #endregion
      #region public T Payload
      public T Payload
      {
        get { return fPayload; }
        set { fPayload = value; }
      }
      #endregion
      #region public nxTreeNode<T> PreviousSibling
      public nxTreeNode<T> PreviousSibling
      {
        get
        {
          if (hasParent)
          {
            int ndx = ChildIndex;
            if (ndx > 0)
              return Parent.Children[ndx - 1];
          }
          return null;
        }
      }
      #endregion
      #region public nxTreeNode<T> Root
      public nxTreeNode<T> Root
      {
        get
        {
          nxTreeNode<T> result = this;
          while (result.hasParent)
            result = result.Parent;
          return result;
        }
      }
      #endregion
      #region internal long UniqueId
      internal long UniqueId
      {
        get { return fUniqueId; }
      }
      #endregion
      #endregion

      //
      // Methods
      //
      #region Methods
      #region public void AddChild(TreeNode<T> child)
      public void AddChild(nxTreeNode<T> child)
      {
        if (fChildNodes == null)
            fChildNodes = new List<nxTreeNode<T>>();
        fChildNodes.Add(child);
        child.fParent = this;
        // Appending with an increasing seed keeps the ids ascending in list order, which
        // ChildIndex's binary search needs.
        child.fUniqueId = fIdSeed++;
        // Adds the child's whole subtree size here and, through the NodeCount setter, to every
        // ancestor.
        NodeCount += child.NodeCount;
        if (child.HasChildren)
        {
          fBranches.Add(child.ChildIndex);
          fBranches.Sort();
        }
        // This node now has a child, so its own position is recorded in the parent's branch list
        // if it is not there yet.
        if (Parent!=null)
          if (!Parent.fBranches.Contains(ChildIndex))
          {
            // add to the parent
            Parent.fBranches.Add(ChildIndex);
            Parent.fBranches.Sort();
          }
      }
      #endregion

      #region public bool BeginUpdate()
      public bool BeginUpdate()
      {
        // Only the root counts locks; on any other node the call does nothing and returns false.
        if (this == Root)
        {
          fUpdateLocks++;
          return true;
        }
        return false;
      }
      #endregion

      #region public void Dispose()
      public void Dispose()
      {
        //
        // first the childs
        //
        if (HasChildren)
          for (int i = fChildNodes.Count - 1; i >= 0; --i)
          {
            System.Diagnostics.Debug.WriteLine("Removing: " + fPayload.ToString());
            RemoveChild(fChildNodes[i], true);
          }
        fChildNodes = null;
        fIdSeed = 0;
        // When this node is being disposed by its parent's RemoveChild(child, true), fParent is
        // already null, so it does not detach itself a second time.
        if (hasParent)
        {
          System.Diagnostics.Debug.WriteLine("Removing: " + fPayload.ToString() + " from: " + Parent.fPayload.ToString());
          // remove from the parents
          Parent.RemoveChild(this);
        }
      }
      #endregion

      #region public void DumpTree()
      public void DumpTree()
      {
        DumpTree(null);
      }
      public void DumpTree(string msg)
      {
        // Indent level 0 marks the outermost call, so the header and trailing blank line are
        // written once, not for every nested subtree.
        if (System.Diagnostics.Debug.IndentLevel == 0)
        {
          System.Diagnostics.Debug.WriteLine("");
          if (!string.IsNullOrEmpty(msg))
            System.Diagnostics.Debug.WriteLine(msg);
          System.Diagnostics.Debug.WriteLine("NodeCount: " + NodeCount.ToString() + " (Including Parent/RootNode)");
        }
        if (HasChildren)
        {
          string tmp = "";
          foreach (int i in fBranches)
            tmp = tmp + "|" + i.ToString();
          if(!string.IsNullOrEmpty(tmp))
            System.Diagnostics.Debug.WriteLine(
                  string.Format(
                  "Branch(es) at {0}|",tmp));
          foreach (nxTreeNode<T> tn in fChildNodes)
            if (tn != null)
            {
              System.Diagnostics.Debug.WriteLine(
                  string.Format(
                  "Node: {0} [{1}] has {2} {3}",
                  tn.AbsoluteIndex,
                  tn.Payload.ToString(),
                  tn.NodeCount - 1,
                  fBranches.IndexOf(tn.ChildIndex)!=-1 ?
                                    "Child(s)" : "Childs"
                                                 ));
              int ndx = tn.ChildIndex;
              // Only children whose positions are in fBranches are descended into, one indent
              // level deeper each.
              if(fBranches.Count > 0)
              if (fBranches.Contains(ndx))
              {
                System.Diagnostics.Debug.Indent();
                tn.DumpTree();
                System.Diagnostics.Debug.Unindent();
              }
            }
        }
        if (System.Diagnostics.Debug.IndentLevel == 0)
        {
          System.Diagnostics.Debug.WriteLine("");
        }
      }
      #endregion

      #region public bool EndUpdate()
      public bool EndUpdate()
      {
        if (this == Root)
        {
          if (fUpdateLocks > 0)
          {
            fUpdateLocks--;
            // UpdateBranches does nothing while locks remain. After two BeginUpdate calls, the
            // first EndUpdate leaves one lock and no rebuild; the second brings the count to 0 and
            // rebuilds ids and branches through the whole tree.
            Root.UpdateBranches();
          }
          else
          {
            System.Diagnostics.Debug.WriteLine("Unbalanced number of BeginUpdate() and EndUpdate Calls!");
            return false;
          }
        }
        else
        {
          System.Diagnostics.Debug.WriteLine("EndUpdate Call on a Non-Root Node, Ignored!");
          return false;
        }
        return true;
      }
      #endregion

      #region public void ExchangeRows(int i, int j)
      /// <summary>
      /// Swaps two children by position; Children[i] and Children[j] throw when either index is out
      /// of range.
      /// </summary>
      public void ExchangeRows(int i, int j)
      {
        //  First, Exchange the Nodes
        //
        //  All the Branches/UniqueIds Remain Unchanged in the Rows
        //    (This is important)
        nxTreeNode<T> tmp = Children[i];
        Children[i] = Children[j];
        Children[j] = tmp;
        //
        //  Second, Exchange UniqueIds in The Nodes
        //
        long id = Children[i].UniqueId;
        Children[i].fUniqueId = Children[j].UniqueId;
        Children[j].fUniqueId = id;
      }

      public static void ExchangeRows(nxTreeNode<T> parentNode,int i,int j)
      {
        parentNode.ExchangeRows(i, j);
      }
      #endregion

      #region public IEnumerator<nxTreeNode<T>> GetEnumerator()

      /// <summary>
      /// By default, it uses the prefix traversal
      /// </summary>
      /// <returns></returns>
      public IEnumerator<nxTreeNode<T>> GetEnumerator()
      {
        // A public GetEnumerator lets foreach walk a node and its whole subtree, parent before
        // children.
        return GetPrefixEnumerator();
      }

      #region public IEnumerator<nxTreeNode<T>> GetPostfixEnumerator()
      /// <summary>
      /// Yields each child's subtree recursively, then this node, so a node always comes after all
      /// of its descendants.
      /// </summary>
      public IEnumerator<nxTreeNode<T>> GetPostfixEnumerator()
      {
        if (this.HasChildren)
        {
          foreach (nxTreeNode<T> _child in fChildNodes)
          {
            IEnumerator<nxTreeNode<T>> _nodes = _child.GetPostfixEnumerator();
            while (_nodes.MoveNext())
              yield return _nodes.Current;
          }
        }
        yield return this;
      }
      #endregion
      #region public IEnumerator<nxTreeNode<T>> GetPrefixEnumerator()
      /// <summary>
      /// Yields this node first, then each child's subtree in list order; this is the same order
      /// AbsoluteIndex numbers.
      /// </summary>
      public IEnumerator<nxTreeNode<T>> GetPrefixEnumerator()
      {
        yield return this;
        if (this.HasChildren)
        {
          foreach (nxTreeNode<T> _child in fChildNodes)
          {
            IEnumerator<nxTreeNode<T>> _nodes = _child.GetPrefixEnumerator();
            while (_nodes.MoveNext())
              yield return _nodes.Current;
          }
        }
      }
      #endregion
      #region private IEnumerator<nxTreeNode<T>> GetInfixEnumerator()
      private IEnumerator<nxTreeNode<T>> GetInfixEnumerator()
      {
        yield return this;
      }
      #endregion
      #endregion

      #region public void InsertChild(int index, nxTreeNode<T> child)
      public void InsertChild(int index, nxTreeNode<T> child)
      {
        //
        //  Cascade in the Node Count
        //
        int i = index;
        // The subtree size goes up before the list changes, cascading to all ancestors through the
        // NodeCount setter.
        NodeCount += child.NodeCount;
        if (fChildNodes == null)
        {
          fChildNodes = new List<nxTreeNode<T>>();
          fChildNodes.Add(child);
          i = 0;
        }
        else
        {
          // An index past the end appends instead of throwing, and i records where the child
          // actually landed.
          if (index > fChildNodes.Count)
          {
            fChildNodes.Add(child);
            i = fChildNodes.Count - 1;
          }
          else
            fChildNodes.Insert(index, child);
        }
        //
        //  Cascade in the Parent
        //
        child.fParent = this;
        // Ids must be renumbered before ChildIndex is read below, since the new child's id is
        // otherwise stale or -1.
        RenumberUniqueIds(i);
        //
        //  Add to the Branches
        //
        // Branch indexes at or after the insert point move up one place to follow the shifted
        // children.
        for (int k = 0; k < fBranches.Count; k++)
          if (fBranches[k] >= i)
            fBranches[k]++;
        if (child.HasChildren)
        {
          //  Recalc the Branches
          //
          int childIndex = child.ChildIndex;
          fBranches.Add(childIndex);
          fBranches.Sort();
        }
      }
      #endregion

      #region public bool IsChildOf(nxTreeNode<T> a, nxTreeNode<T> b)
      /// <summary>
      /// Walks up from b and returns true when a is any ancestor of b, not only its parent; with a
      /// root r, child c and grandchild g, IsChildOf(r, g) is true. The instance itself is not
      /// used.
      /// </summary>
      public bool IsChildOf(nxTreeNode<T> a, nxTreeNode<T> b)
      {
        while (b.Parent != null)
        {
          if (b.Parent == a)
            return true;
          return IsChildOf(a, b.Parent);
        }
        return false;
      }
      #endregion

      #region public void RemoveChild(nxTreeNode<T> child)
      /// <summary>
      /// Removes a node from the nxTreeNode
      /// But the caller is responsible for disposing
      /// the node
      /// </summary>
      /// <param name="child">nxTreeNode<T></param>
      public void RemoveChild(nxTreeNode<T> child)
      {
        RemoveChild(child, false);
      }
      #endregion
      #region public void RemoveChild(nxTreeNode<T> child, bool disposeChild)
      /// <summary>
      /// Removes a node from the nxTreeNode and optionally
      /// Disposes it. To avoid Memory Leaks, When a node
      /// is set to be disposed, all its childs are also disposed
      /// recursively on the same call
      /// </summary>
      /// <param name="child">nxTreeNode<T></param>
      /// <param name="disposeChild">bool should the child be disposed?</param>
      public void RemoveChild(nxTreeNode<T> child,bool disposeChild)
      {
        if (HasChildren)
        {
          // The removed subtree's size is subtracted here and, through the NodeCount setter, from
          // every ancestor.
          NodeCount -= child.NodeCount;
          // While this node holds update locks, the child stays in the list and the branch
          // positions are left unchanged; only the count and the parent link change.
          if (fUpdateLocks == 0)
          {
            // Read while child.fParent still points here, since ChildIndex searches the parent's
            // list. Later branch positions then move down one place to follow the shifted
            // children.
            int childNdx = child.ChildIndex;
            fBranches.Remove(childNdx);
            for (int i = 0; i < fBranches.Count; i++)
              if (fBranches[i] > childNdx)
                fBranches[i]--;
            fChildNodes.RemoveAt(childNdx);
          }
          child.fParent = null;
          if (disposeChild)
          {
            System.Diagnostics.Debug.WriteLine("Disposing: " + child.fPayload.ToString());
            child.Dispose();
          }
          // An emptied list returns to null and the id seed restarts at 0, matching a node that
          // never had children.
          if (fChildNodes.Count == 0)
          {
            fChildNodes = null;
            fIdSeed = 0;
          }
        }
      }
      #endregion
      #region internal nxTreeNode<T> Locate(int ndx)
      /// <summary>
      /// Returns the descendant ndx steps into this node's depth-first order, with 0 meaning the
      /// first child. With children c0 (two children), c1 and c2: 0 gives c0, 1 gives c0's first
      /// child, 3 gives c1, and 4 gives c2.
      /// </summary>
      internal nxTreeNode<T> Locate(int ndx)
      {
        if (ndx == -1)
        {
          System.Diagnostics.Debug.Print("Warning Index out or Range in nxTreeNode.Locate().");
          return null;
        }
        if (fBranches.Count == 0)
        {
          if (Children == null)
          {
            System.Diagnostics.Debug.Print("Warning Children is null in nxTreeNode.Locate().");
            return null;
          }
          return Children[ndx];
        }
        int accrued_delta = 0;
        int i = 0;
        // Children before the first branch are leaves, so their list position equals the flat
        // index.
        if (ndx <= fBranches[0])
          return this.fChildNodes[ndx];
        for (; i < fBranches.Count; i++)
        {
          nxTreeNode<T> _tNode = fChildNodes[fBranches[i]];
          int node_count = _tNode.NodeCount - 1;
          // Checks whether ndx falls strictly inside the current branch child's subtree, after
          // subtracting the descendants of earlier branches. Equality with the branch position
          // itself is handled by the second pass.
          if (_between_(fBranches[i],
            ndx - accrued_delta,
            fBranches[i] + node_count))
          {
            // For ndx 1 with c0 as branch 0 and no earlier descendants, this gives 1 - (0 + 0 + 1)
            // = 0, and c0.Locate(0) returns c0's first child.
            ndx -= (accrued_delta + fBranches[i] + 1);
            return fChildNodes[fBranches[i]].Locate(ndx);
          }
          else
            accrued_delta += node_count;
        }

        // ndx is a child of this node itself: earlier branch subtrees are subtracted until the
        // remaining value reaches a child's position. For ndx 3: 3 - 2 = 1, which gives c1.
        i = 1;
        accrued_delta = this.fChildNodes[fBranches[0]].NodeCount - 1;
        for (; i < fBranches.Count; i++)
        {
          int node_count = fChildNodes[fBranches[i]
                          ].NodeCount - 1;
          if ((ndx - accrued_delta) <= fBranches[i])
          {
            ndx -= accrued_delta;
            return this.fChildNodes[ndx];
          }
          accrued_delta += node_count;
        }
        ndx -= accrued_delta;
        return this.fChildNodes[ndx];
      }
      #endregion
      #region private void RenumberUniqueIds(int ndx)
      /// <summary>
      /// Gives consecutive ids from ndx onward, continuing after the previous child's id. For ids
      /// [0, 1, 2] with a new child inserted at 1, the seed becomes 1 and the ids become [0, 1, 2,
      /// 3]. Nothing happens while this node holds locks.
      /// </summary>
      private void RenumberUniqueIds(int ndx)
      {
        //  make sure the ids are sequential
        //  by renumbering the association
        //
        if (fUpdateLocks == 0)
        {
          if (ndx > 0)
          {
            fIdSeed = 1 + Children[ndx - 1].UniqueId;
            for (int i = ndx; i < ChildCount; i++)
            {
              Children[i].fUniqueId = fIdSeed++;
            }
          }
          else
            RenumberUniqueIds();
        }
      }
      private void RenumberUniqueIds()
      {
        fIdSeed = 0;
        foreach (nxTreeNode<T> child in Children)
          child.fUniqueId = fIdSeed++;
      }
      #endregion
      #region private void UpdateBranches()
      /// <summary>
      /// Rebuilds ids and branch lists for this subtree from scratch. EndUpdate calls it on the
      /// root once its lock count reaches 0.
      /// </summary>
      private void UpdateBranches()
      {
        if (fUpdateLocks == 0)
        {
          //  remake the ids
          //
          RenumberUniqueIds();
          //
          //  Then add in the parents
          //
          int ndx;
          if (hasParent)
          {
            ndx = ChildIndex;
            if (NodeCount > 0)
            {
              // The Contains check matters because the parent adds this position before recursing
              // into it, so the child's own check finds it already present.
              if (!Parent.fBranches.Contains(ndx))
              {
                Parent.fBranches.Add(ndx);
                Parent.fBranches.Sort();
                System.Diagnostics.Debug.WriteLine("Branches Index added: " + ndx.ToString());
              }
            }
            else
            {
              Parent.fBranches.Remove(ndx);
              System.Diagnostics.Debug.WriteLine("Branches Index removed: " + ndx.ToString());
            }
          }
          // Clears and refills the branch list in ascending order, so it ends up sorted without a
          // separate sort.
          fBranches.Clear();
          // the branches
          //
          for (ndx = 0; ndx < ChildCount; ndx++)
          {
            if (Children[ndx].HasChildren)
            {
              fBranches.Add(ndx);
              Children[ndx].UpdateBranches();
            }
          }
        }
      }
      #endregion

      #region private bool _between_(int lo,int val,int hi)
      /// <summary>
      /// True when val is above lo and at most hi; with lo 0 and hi 2, values 1 and 2 pass, while 0
      /// and 3 fail.
      /// </summary>
      private bool _between_(int lo,int val,int hi)
      {
        return (lo < val && val <= hi);
      }
      #endregion
      #endregion
    }

}
