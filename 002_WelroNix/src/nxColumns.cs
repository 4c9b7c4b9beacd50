namespace WelroNix
{
	using System;
	using System.Windows.Forms;
using System.Collections.Generic;

	/// <summary>
	/// Keeps two orders: the base List, in storage order, and PositionList, in display order.
	/// Navigation and hit testing use PositionList.
	/// </summary>
	public class nxColumns : nxCollection<nxUserColumn, InxGridControl>
	{
    private InxColumn FSearchingColumn;
    /// <summary>
    /// Must hold the same columns as the base list. Add, Insert, Clear and OnRemoveComplete keep
    /// it in step.
    /// </summary>
    private List<nxUserColumn> PositionList;
		
		public nxColumns(InxGridControl Owner) : base(Owner)
		{
      PositionList = new List<nxUserColumn>();
		}

    new public nxUserColumn this[int index]
    {
      get
      {
        try
        {
          return (nxUserColumn)base[index];
        }
        catch
        {
          throw;
        }
      }
      set
      {
        try
        {
          base[index] = value;
        }
        catch
        {
          throw;
        }
      }
    }
    
    new public int Insert(int index, nxUserColumn Column)
    {
      try
      {
        // Into the display order at the same place, as Add puts it at the end.
        PositionList.Insert(index, Column);
				base.Insert(index, (nxUserColumn)Column); return index;
      }
      catch
      {
        throw;
      }
    }

		new public int Add(nxUserColumn Column)
		{
			try
			{
        // Added to PositionList before the base add, so a column rejected by the base still stays
        // in the display order.
        PositionList.Add(Column);
				base.Add(Column); return Count - 1;
			}
			catch
			{
				throw;
			}
		}
		
		protected override void OnInsertComplete(int index, Object value)
		{
			try
			{
				base.OnInsertComplete(index, value);
				AttachEvent((nxUserColumn)value);
				((nxUserColumn)value).UpdateColumn(new nxColumnLayout(this, (nxUserColumn)value));
				UpdateColumnsLocations();
        // For inserts, the second value passed is the column ID rather than a position.
        DoColumnsChange(ColumnsChangeKind.Insert, index, ((nxUserColumn)value).ID);
			}
			catch
			{
				throw;
			}
		}

    private ColumnChangedEvent FOnColumnChanged;
    
    private ColumnsChangedEvent FOnColumnsChanged;

    private ColumnWidthChangedEvent FOnColumnWidthChanged;
    
    /// <summary>
    /// Returns the first column in storage order with a sort order set. SetSorted keeps at most one
    /// column like that.
    /// </summary>
    public nxUserColumn SortedColumn
    {
			get
			{
				try
				{
					foreach	(nxUserColumn Column in this)
					{
						if (Column.Sorted)
						{
							return Column;
						}
					}
					return null;
				}
				catch
				{
					throw;
				}
			}
    }

		protected void AttachEvent(nxUserColumn Column)
		{
			try
			{
				// Only visibility is subscribed to, and the handler is never detached when a
				// column is removed.
				Column.VisibleChanged += new nxVisibleChangedEvent(DoColumnVisibleChanged);
			}
			catch
			{
				throw;
			}
		}

		protected void ColumnFilteringChange(object sender, EventArgs e)
		{
			try
			{
				Owner.DoColumnDataChanged((nxUserColumn)sender);
			}
			catch
			{
				throw;
			}
		}

		protected void DoColumnVisibleChanged(object sender, EventArgs e)
		{
			try
			{
				nxUserColumn Column = (nxUserColumn)sender;
				// Passes the column ID as the first value and -1 as the second.
				DoColumnsChange(Column.Visible ? ColumnsChangeKind.Enabled : ColumnsChangeKind.Disabled, Column.ID, -1);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// curIndex and newIndex are storage indexes. Each one's Position value also picks the slot
		/// in PositionList, so Positions must match PositionList indexes. Each row's cell, child
		/// rows' too, moves with its column, so the column keeps its values.
		/// </summary>
		internal void ChangeIndex(int curIndex, int newIndex)
		{
			try
			{
				for (int i = 0; i < Owner.Data.NodeCount; i++)
				{
					nxGridRow row = Owner.Data[i];
					nxGridCell cell = row.Cells[curIndex];
					row.Cells.RemoveAt(curIndex);
					row.Cells.Insert(newIndex, cell);
				}
				int oldPosition = ((nxUserColumn)Items[curIndex]).Position;
				int newPosition = ((nxUserColumn)Items[newIndex]).Position;
				if (Owner.HeaderRowEnabled)
				{
					nxUserColumn curColumn = (nxUserColumn)Items[curIndex];
					Items.RemoveAt(curIndex);
					Items.Insert(newIndex, curColumn);
					PositionList.RemoveAt(oldPosition);
					PositionList.Insert(newPosition, curColumn);
				}
				else
				{
					nxUserColumn curColumn = (nxUserColumn)Items[curIndex];
					Items.RemoveAt(curIndex);
					Items.Insert(newIndex, curColumn);
					PositionList.RemoveAt(oldPosition);
					PositionList.Insert(newPosition, curColumn);
				}
        UpdateColumnsLocations();
        Owner.DoColumnDrawLayoutsChanged();
				DoColumnsChange(ColumnsChangeKind.Move, oldPosition, newPosition);
			}
			catch
			{
				throw;
			}
		}
		
    public InxColumn SearchingColumn
		{
			get
			{
				try
				{
					return FSearchingColumn;
				}
				catch
				{
					throw;
				}
			}
			set
			{
				try
				{
					FSearchingColumn = value;
				}
				catch
				{
					throw;
				}
			}
		}
		
    /// <summary>
    /// Scans display order from the right for a column that is both visible and allowed. Returns
    /// null if there is none.
    /// </summary>
    public nxUserColumn LastEnabled
    {
      get
      {
        try
        {
          for (int Index = PositionList.Count - 1; Index >= 0; Index--)
          {
            nxUserColumn Column = (nxUserColumn)PositionList[Index];
            if (Column.Visible && Column.Enabled)
            {
              return Column;
            }
          }
          return null;
        }
        catch
        {
          throw;
        }
      }
    }
    
    public nxUserColumn FirstEnabled
    {
      get
      {
        try
        {
          for (int Index = 0; Index < PositionList.Count; Index++)
          {
            nxUserColumn Column = (nxUserColumn)PositionList[Index];
            if (Column.Visible && Column.Enabled)
            {
              return Column;
            }
          }
          return null;
        }
        catch
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Relies on Column.Position being its current index in PositionList. Returns null once past
    /// the last allowed visible column.
    /// </summary>
    public nxUserColumn GetNextColumn(nxUserColumn Column)
    {
      try
      {
				int curPosition = Column.Position;
        for (int Index = curPosition + 1; Index < PositionList.Count; Index++)
        {
          nxUserColumn oColumn = (nxUserColumn)PositionList[Index];
          if (oColumn.Visible && oColumn.Enabled)
          {
            return oColumn;
          }
        }
        return null;
      }
      catch
      {
        throw;
      }
    }
    
    public nxUserColumn GetPrevColumn(nxUserColumn Column)
    {
      try
      {
				int curPosition = Column.Position;
        for (int Index = curPosition - 1; Index >= 0; Index--)
        {
          nxUserColumn oColumn = (nxUserColumn)PositionList[Index];
          if (oColumn.Visible && oColumn.Enabled)
          {
            return oColumn;
          }
        }
        return null;
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Columns that are not allowed cannot be moved. After the move every Position is renumbered
    /// 0..n-1, so Position values stay equal to PositionList indexes.
    /// </summary>
    internal void ChangePosition(int CurPosition, int NewPosition)
		{
			try
			{
				nxUserColumn curColumn = (nxUserColumn)PositionList[CurPosition];
        if (curColumn.Enabled)
        {
          PositionList.RemoveAt(CurPosition);
          PositionList.Insert(NewPosition, curColumn);
          Owner.DoColumnDrawLayoutsChanged();
          for (int Index = 0; Index < PositionList.Count; Index++)
          {
            nxUserColumn Column = (nxUserColumn)PositionList[Index];
            Column.Position = Index;
          }
          UpdateColumnsLocations();
          DoColumnsChange(ColumnsChangeKind.Move, CurPosition, NewPosition);
        }
      }
			catch
			{
				throw;
			}
		}

    public nxUserColumn SearchColumn
		{
			get
			{
				try
				{
					foreach	(nxUserColumn Column in this)
					{
            if (Column.Search)
						{
							return Column;
						}
					}
					return null;
				}
				catch
				{
					throw;
				}
			}
			set
			{
				try
				{
          // Setting clears Search on the previous column, as SetSearch does.
          if (value != SearchColumn)
          {
            if (SearchColumn != null) SearchColumn.Search = false;
            SearchingColumn = value;
            if (value != null)
            {
              value.Search = true;
            }
            DoColumnsChange(ColumnsChangeKind.SearchChanged, -1, -1);
          }
        }
				catch
				{
					throw;
				}
			}
		}

    protected override void OnClear()
    {
      try
      {
        base.OnClear();
        // Cleared in OnClear, before the base list is emptied, so both lists end up empty
        // together.
        PositionList.Clear();
      }
      catch
      {
        throw;
      }
    }

    protected override void OnClearComplete()
    {
      try
      {
        base.OnClearComplete();
        DoColumnsChange(ColumnsChangeKind.Clear, -1, -1);
      }
      catch
      {
        throw;
      }
    }

    public bool Exists(int index)
    {
      try
      {
        return (index >= 0) && (index < Count);
      }
      catch
      {
        throw;
      }
    }

    public nxUserColumn ColumnAt(System.Drawing.Point Point)
    {
			try
			{
        if (PositionList != null)
        {
          for (int Index = 0; Index < PositionList.Count; Index++)
          {
            nxUserColumn Column = (nxUserColumn)PositionList[Index];
            if (Column.Visible && Column.Enabled)
            {
              // Matches either an exact left-edge X or containment, so a point on a column's left
              // border belongs to that column.
              if ((Column.ColumnArea != null) && ((Column.ColumnArea.Value.X == Point.X) || (Column.ColumnArea.Value.Contains(Point))))
              {
                return (nxUserColumn)PositionList[Index]; 
              }
            }
          }
        }
				return null;
			}
			catch
			{
				throw;
			}
    }
    
    public nxUserColumn PositionColumn(int Index)
    {
      try
      {
        // Range check through Exists, on the collection's own count, not on PositionList's
        // count.
        if (!Exists(Index))
        {
					return null;
        }
        else
				{
          return (nxUserColumn)PositionList[Index];
				}
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Only one column is sorted at a time. The new column always starts Ascending, and passing
    /// null clears sorting.
    /// </summary>
    public void SetSorted(nxUserColumn Column)
		{
			try
			{
				nxUserColumn OldColumn = SortedColumn;
				if (OldColumn != null)
				{
					OldColumn.Sorted = false;
				}
				if (Column != null)
				{
					Column.Sorted = true;
					Column.SortKind = nxSortKind.Ascending;
				}
				DoColumnsChange(ColumnsChangeKind.SortChanged, -1, -1);
			}
			catch
			{
				throw;
			}
		}

    public void SetSearch(nxUserColumn Column)
		{
			try
			{
				nxUserColumn OldColumn = SearchColumn;
				if (OldColumn != null)
				{
					OldColumn.Search = false;
				}
				if (Column != null)
				{
					Column.Search = true;
				}
				DoColumnsChange(ColumnsChangeKind.SearchChanged, -1, -1);
			}
			catch
			{
				throw;
			}
		}

    /// <summary>
    /// Slave columns, which have a ParentID, are judged by the column just before them. A top-level
    /// column stops the scan at itself, so its own index stands, and index 0 is the first.
    /// </summary>
    public nxColumnLocation LocationOf(nxUserColumn Column)
    {
      try
      {
        int Index = PositionList.IndexOf(Column);
        if (Index < 0)
        {
          return nxColumnLocation.Invalid;
        }
				else
				{
					nxUserColumn column = null;
					for (int i = 0; i < PositionList.Count; i++)
					{
						column = (nxUserColumn)PositionList[i];
						if (Column.ParentID == -1)
						{
							if (column == Column)
							{
								break;
							}
							else
							{
								if (IsColumnSlave(column))
								{
									continue;
								}
							}

						}
						else
						{
							if (column == Column)
							{
                if (i > 0)
                {
                  // A slave at display index 0 has no previous column and is reported as
                  // FirstColumn.
                  Index = i - 1;
                  break;
                }
                else
                {
                  Index = -1;
                  break;
                }
							}
						}
					}
					if (Index <= 0)
					{
						return nxColumnLocation.Left;
					}
					else if (Index == PositionList.Count - 1)
					{
						return nxColumnLocation.Right;
					}
					else
					{
						return nxColumnLocation.Middle;
					}
				}
      }
      catch
      {
        throw;
      }
    }

    internal bool IsColumnFirst(nxUserColumn Column)
    {
      try
      {
        return LocationOf(Column) == nxColumnLocation.Left;
      }
      catch
      {
        throw;
      }
    }

    internal bool IsColumnLast(nxUserColumn Column)
    {
      try
      {
        return LocationOf(Column) == nxColumnLocation.Right;
      }
      catch
      {
        throw;
      }
    }

    internal bool IsColumnSlave(nxUserColumn Column)
    {
      try
      {
				return Column.ParentID != -1;
      }
      catch
      {
        throw;
      }
    }

    public void Remove(nxUserColumn Column)
    {
      try
      {
        base.Remove((nxUserColumn)Column);
      }
      catch
      {
        throw;
      }
    }

    protected override void OnRemoveComplete(int index, Object value)
    {
      try
      {
        // Done before base.OnRemoveComplete, so handlers that the base calls see PositionList
        // already without the column.
        int posIndex = PositionList.IndexOf((nxUserColumn)value);
        PositionList.RemoveAt(posIndex);
        base.OnRemoveComplete(index, value);
        DoColumnsChange(ColumnsChangeKind.Delete, index, ((nxUserColumn)value).ID);
        ((nxUserColumn)value).UpdateColumn(null);
        Last(index, posIndex);
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Sums the column's width plus the widths of the slave columns that directly follow it in
    /// display order. The sum stops at the next top-level column.
    /// </summary>
    public int SpanWidth(nxUserColumn Column)
    {
      try
      {
        int posIndex = PositionList.IndexOf(Column);
        nxUserColumn oCol = null;
        int Result = 0;
				for (int Index = posIndex; Index < Count; Index++)
        {
          oCol = PositionColumn(Index);
          if (oCol == Column)
          {
            Result += oCol.Width;
          }
          else if (IsColumnSlave(oCol))
          {
            Result += oCol.Width;
          }
          else
          {
            break;
          }
        }
        return Result;
      }
      catch
      {
        throw;
      }
    }

		public InxColumn ParentColumn(InxColumn column)
		{
			try
			{
				if (column.ParentID != -1)
				{
					InxColumn result = null;
					for (int Index = 0; Index < Count; Index++)
					{
						nxUserColumn Column = (nxUserColumn)this[Index];
						if (Column is InxColumn)
						{
							result = (InxColumn)Column;
						}
						else
						{
							continue;
						}
						if (result.ID == column.ParentID)
						{
							return result;
						}
					}
				}
				return null;
			}
			catch
			{
				throw;
			}
		}

    internal void UpdateColumns()
    {
      try
      {
        // Only allowed columns get Position set from their storage index. Other columns keep
        // whatever Position they had.
        for (int i = 0; i < Items.Count; i++)
        {
          nxUserColumn Column = (nxUserColumn)Items[i];
          if (Column.Enabled)
          {
            Column.Position = i;
          }
        }
        Owner.DoColumnDrawLayoutsChanged();
      }
      catch
      {
        throw;
      }
    }
    
    public int VisibleCount
    {
      get
      {
        try
        {
          int Result = 0;
          for (int Index = 0; Index < Count; Index++)
          {
            if (this[Index].Visible)
            {
              Result++;
            }
          }
          return Result;
        }
        catch
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Only columns that are both visible and allowed count, whereas VisibleCount counts visible
    /// columns whether allowed or not.
    /// </summary>
    public int Width
    {
      get
      {
        try
        {
          int Result = 0;
          for (int Index = 0; Index < Count; Index++)
          {
            nxUserColumn Column = this[Index];
            if (Column.Visible && Column.Enabled)
            {
              Result += Column.Width;
            }
          }
          return Result;
        }
        catch
        {
          throw;
        }
      }
    }

    public event ColumnChangedEvent OnColumnChanged
    {
      add
      {
        try
        {
          FOnColumnChanged = (ColumnChangedEvent)Delegate.Combine(FOnColumnChanged, value);
        }
        catch
        {
          throw;
        }
      }
      remove
      {
        try
        {
          FOnColumnChanged = (ColumnChangedEvent)Delegate.Remove(FOnColumnChanged, value);
        }
        catch
        {
          throw;
        }
      }
    }

    public event ColumnsChangedEvent OnColumnsChanged
    {
      add
      {
        try
        {
          FOnColumnsChanged = (ColumnsChangedEvent)Delegate.Combine(FOnColumnsChanged, value);
        }
        catch
        {
          throw;
        }
      }
      remove
      {
        try
        {
          FOnColumnsChanged = (ColumnsChangedEvent)Delegate.Remove(FOnColumnsChanged, value);
        }
        catch
        {
          throw;
        }
      }
    }

    public event ColumnWidthChangedEvent OnColumnWidthChanged
    {
      add
      {
        try
        {
          FOnColumnWidthChanged = (ColumnWidthChangedEvent)Delegate.Combine(FOnColumnWidthChanged, value);
        }
        catch
        {
          throw;
        }
      }
      remove
      {
        try
        {
          FOnColumnWidthChanged = (ColumnWidthChangedEvent)Delegate.Remove(FOnColumnWidthChanged, value);
        }
        catch
        {
          throw;
        }
      }
    }

    internal virtual void ColumnWidthChanged(EventArgs e, nxUserColumn Column, int oldWidth, int newWidth)
    {
      try
      {
        // Changes on columns that are not allowed are ignored entirely: neither subscribers nor
        // the Owner hear of them.
        if (Column.Enabled)
        {
          if (FOnColumnWidthChanged != null)
          {
            FOnColumnWidthChanged(this, e, Column, oldWidth, newWidth);
          }
          Owner.DoColumnWidthChanged(e, Column, oldWidth, newWidth);
        }
      }
      catch
      {
        throw;
      }
    }

    internal virtual void ColumnChangedHandler(EventArgs e, nxUserColumn Column, ColumnChangeKind Kind)
    {
      try
      {
        if (Column.Enabled)
        {
          if (FOnColumnChanged != null)
          {
            FOnColumnChanged(this, e, Column, Kind);
          }
          switch (Kind)
          {
            case ColumnChangeKind.Visible :
            {
              if (Column.Visible)
              {
                Owner.DoColumnDrawLayoutsChanged();
              }
              else
              {
                // Hiding a column triggers a relayout only if it has a Position, which is what -1
                // excludes.
                if (Column.Position != -1)
                {
                  Owner.DoColumnDrawLayoutsChanged();
                }
              }
              break;
            }
          }
          Owner.DoColumnChanged(e, Column, Kind);
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Subscribers are notified first, then the Owner. The meaning of Value1 and Value2 depends on
    /// Kind.
    /// </summary>
    protected void DoColumnsChange(ColumnsChangeKind Kind, int Value1, int Value2)
    {
      try
      {
        if (FOnColumnsChanged != null)
        {
          FOnColumnsChanged(this, EventArgs.Empty, Kind, Value1, Value2);
        }
        Owner.DoColumnsChanged(Kind, Value1, Value2);
      }
      catch
      {
        throw;
      }
    }

    private int FSelectedIndex = -1;

    /// <summary>
    /// The column's place in display order, -1 when it is not in the collection.
    /// </summary>
    internal int DisplayIndexOf(nxUserColumn Column)
    {
      return PositionList.IndexOf(Column);
    }

    /// <summary>
    /// Storage index of the column the views select in, -1 for none.
    /// </summary>
    public int SelectedIndex
    {
      get { return FSelectedIndex; }
      set { FSelectedIndex = value; }
    }

    /// <summary>
    /// The column at SelectedIndex, null when there is none.
    /// </summary>
    public nxUserColumn SelectedColumn
    {
      get { return Exists(FSelectedIndex) ? this[FSelectedIndex] : null; }
    }

    /// <summary>
    /// After a removal, the columns that stood after the removed one in display order move up
    /// one place; their Position follows. index is the storage index the column had.
    /// </summary>
    private void Last(int index, int posIndex)
    {
      if (posIndex < 0) return;
      for (int i = posIndex; i < PositionList.Count; i++)
        PositionList[i].FPosition = i;
      if (FSelectedIndex >= Count) FSelectedIndex = Count - 1;
      UpdateColumnsLocations();
    }

    /// <summary>
    /// Numbers the columns by their storage order (Index) and their display order (Position), and
    /// lays the visible ones side by side in display order: each one's Left is the sum of the
    /// widths before it, and VisibleIndex counts them; a hidden column gets -1.
    /// </summary>
    public void UpdateColumnsLocations()
    {
      for (int i = 0; i < Count; i++)
        this[i].Index = i;
      int left = 0, visibleIndex = 0, position = 0;
      foreach (nxUserColumn Column in PositionList)
      {
        Column.FPosition = position++;
        if (Column.Visible)
        {
          Column.Left = left;
          Column.FVisibleIndex = visibleIndex++;
          left += Column.Width;
        }
        else
          Column.FVisibleIndex = -1;
      }
    }

    /// <summary>
    /// Numbers the visible columns again after one was shown, hidden or made resizeable, and lets
    /// the grid lay its views out again.
    /// </summary>
    public void DoVisibleIndexChanged()
    {
      UpdateColumnsLocations();
      if (Owner != null) Owner.DoColumnDrawLayoutsChanged();
    }

    /// <summary>
    /// The visible column under x, in the coordinates of the laid out columns (0 is the left
    /// edge of the first one); null past the last.
    /// </summary>
    public nxUserColumn GetColumnAt(int x)
    {
      foreach (nxUserColumn Column in PositionList)
        if (Column.Visible && x >= Column.Left && x < Column.Right)
          return Column;
      return null;
    }

    /// <summary>
    /// Sets rect's X and Width to those of the column at storage index; Y and Height stay.
    /// </summary>
    public void GetColumnRectangle(ref System.Drawing.Rectangle rect, int index)
    {
      if (!Exists(index)) return;
      rect.X = this[index].Left;
      rect.Width = this[index].Width;
    }

    /// <summary>
    /// Adds the columns in their order, as designer-written code does.
    /// </summary>
    public void AddRange(params nxUserColumn[] columns)
    {
      foreach (nxUserColumn Column in columns)
        Add(Column);
    }

    /// <summary>
    /// Adds Column, marked as one of the grid's own columns when isInternal is set.
    /// </summary>
    public void AddInternal(bool isInternal, nxUserColumn Column)
    {
      Column.Internal = isInternal;
      Add(Column);
    }

    /// <summary>
    /// Removes the user's columns and keeps the grid's own (Internal) ones.
    /// </summary>
    public void ClearWithoutInternals()
    {
      for (int i = Count - 1; i >= 0; i--)
        if (!this[i].Internal)
          RemoveAt(i);
    }

    /// <summary>
    /// Writes each column as a UserColumn element: its type in "type" and its settings as
    /// attributes named after its properties.
    /// </summary>
    public void WriteXml(System.Xml.XmlWriter writer)
    {
      foreach (nxUserColumn Column in this)
      {
        writer.WriteStartElement("UserColumn");
        writer.WriteAttributeString("type", Column.GetType().FullName);
        Column.WriteXmlAsAttribute(writer);
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// The last visible column in display order, null when none is visible.
    /// </summary>
    public nxUserColumn GetLastVisibleColumn()
    {
      for (int i = PositionList.Count - 1; i >= 0; i--)
        if (PositionList[i].Visible)
          return PositionList[i];
      return null;
    }

    /// <summary>
    /// The storage index of the first visible column in display order, -1 when none is visible.
    /// </summary>
    public int FirstColumnIndex()
    {
      foreach (nxUserColumn Column in PositionList)
        if (Column.Visible)
          return Column.Index;
      return -1;
    }

    /// <summary>
    /// The last visible column of area in display order; all grid columns lie in the body.
    /// </summary>
    public nxUserColumn LastColumn(nxColumnArea area)
    {
      return area == nxColumnArea.Body || area == nxColumnArea.All ? GetLastVisibleColumn() : null;
    }

    /// <summary>
    /// The storage index of LastColumn(area), -1 when there is none.
    /// </summary>
    public int LastColumnIndex(nxColumnArea area)
    {
      nxUserColumn Column = LastColumn(area);
      return Column == null ? -1 : Column.Index;
    }

    /// <summary>
    /// The storage index of the visible column after the one at index in display order, -1 past
    /// the last.
    /// </summary>
    public int NextVisibleColumn(int index)
    {
      int pos = Exists(index) ? PositionList.IndexOf(this[index]) : -1;
      for (int i = pos + 1; i < PositionList.Count; i++)
        if (PositionList[i].Visible)
          return PositionList[i].Index;
      return -1;
    }

    /// <summary>
    /// Moves index to the visible column before it in display order, -1 before the first.
    /// </summary>
    public void GetPriorVisibleColumn(ref int index)
    {
      int pos = Exists(index) ? PositionList.IndexOf(this[index]) : PositionList.Count;
      for (int i = pos - 1; i >= 0; i--)
        if (PositionList[i].Visible)
        {
          index = PositionList[i].Index;
          return;
        }
      index = -1;
    }

    /// <summary>
    /// Hands a key to the view of the column at x, when that view reacts to keys (a check box
    /// toggles on space); y is the row.
    /// </summary>
    public void OnKeyDown(int x, int y, KeyEventArgs e)
    {
      InxColumnInteractive view = Exists(x) ? this[x].View as InxColumnInteractive : null;
      if (view != null) view.OnKeyDown(e);
    }

    public void OnKeyPress(int x, int y, KeyPressEventArgs e)
    {
      InxColumnInteractive view = Exists(x) ? this[x].View as InxColumnInteractive : null;
      if (view != null) view.OnKeyPress(e);
    }
	}
}
