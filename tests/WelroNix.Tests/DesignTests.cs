/*
 * Drives the grid's design-time editors, designers, type converters and column registration the
 * way a designer host and property grid would, then checks what changed on the grid.
 * EditInPropertyGrid finds a property in a real PropertyGrid, takes its UITypeEditor and calls
 * EditValue, which shows a modal editor form and blocks. Because of that block, WhileOpen and
 * Answering poll Application.OpenForms from a Windows Forms timer whose ticks run inside the modal
 * loop, so test code can act on the open form and close it. ClickButton and Controls walk a form's
 * control tree to press toolbar items by name. The DesignSurface tests create components through
 * IDesignerHost so that designers, sites and change services take part.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelroNix.NextCollection;
using Xunit;

namespace WelroNix.Tests
{
    /// <summary>
    /// Holds no fields; each test builds its own grid, property grid or design surface and disposes
    /// it, so tests share no state beyond the files the registration test writes and removes.
    /// </summary>
    public class DesignTests
    {
        /// <summary>
        /// Opens the "…" editor of the grid's property as a property grid does and, once the
        /// editor form of type T is up, hands it to act and closes it.
        /// </summary>
        static void EditInPropertyGrid<T>(NextGrid grid, string property, Action<T> act) where T : Form
        {
            using (PropertyGrid propertyGrid = new PropertyGrid())
            {
                // Setting SelectedObject builds the tree of grid items, but SelectedGridItem may
                // be any item in it, so the loop climbs Parent to the root before Find searches
                // every category.
                propertyGrid.SelectedObject = grid;
                GridItem root = propertyGrid.SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;
                // Find returns null when no item has this label, and the cast below then throws a
                // NullReferenceException that fails the test.
                GridItem item = Find(root, property);
                // The editor comes from the Editor attribute the property descriptor reports; the
                // cast needs one that derives from UITypeEditor.
                UITypeEditor editor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                // Modal is the style that gets a property grid to show the "…" button and call
                // EditValue, so the test stops here if the property offers a drop-down or no
                // editor.
                Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle((ITypeDescriptorContext)item));
                // The grid item is passed as both the descriptor context and the service provider,
                // as a property grid passes it; EditValue returns only once the editor form
                // closes, which is why act runs from the timer in WhileOpen.
                WhileOpen<T>(() => editor.EditValue((ITypeDescriptorContext)item, (IServiceProvider)item, item.Value), act);
            }
        }

        /// <summary>
        /// Runs open, which shows a form of type T modally; once the form is up, hands it to act
        /// and closes it.
        /// </summary>
        static void WhileOpen<T>(Action open, Action<T> act) where T : Form
        {
            Exception failure = null;
            // A Windows Forms timer raises Tick on the UI thread through the message loop, so its
            // handler runs inside the modal loop that open starts and may touch the form directly.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                // A form can be in OpenForms before it is shown; waiting for Visible means its
                // controls are laid out, and a null or hidden form just waits for the next 50 ms
                // tick.
                if (form == null || !form.Visible)
                    return;
                // Stopping first keeps a nested dialog opened by act, whose own loop also pumps
                // timer messages, from re-entering this handler and acting on the form a second
                // time.
                timer.Stop();
                try
                {
                    // Any exception from act, failed asserts included, is caught here rather than
                    // left to escape the message loop, so the form still closes and the failure is
                    // rethrown once open returns.
                    act(form);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                // Closing the modal form ends its loop, which lets EditValue return and open
                // finish.
                form.Close();
            };
            timer.Start();
            try
            {
                // If open returns before a visible form of type T appears, act never runs and
                // failure stays null, so this method returns without an error.
                open();
            }
            finally
            {
                // Disposing in finally stops the timer even when open throws, so it cannot tick
                // into a later test.
                timer.Dispose();
            }
            // Rethrows on the test's own thread the failure recorded inside the tick, so xunit
            // reports it for this test.
            if (failure != null)
                throw failure;
        }

        /// <summary>
        /// Runs run while every visible form named formType (a dialog it opens) is handed once
        /// to answer; returns how many were.
        /// </summary>
        static int Answering(string formType, Action<Form> answer, Action run)
        {
            // The set makes each dialog be answered once even if it stays visible across several
            // ticks, and its size is the count returned.
            System.Collections.Generic.HashSet<Form> answered = new System.Collections.Generic.HashSet<Form>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // Dialogs are matched by the simple name of their runtime type, so their
                    // classes need not be referenced; ToArray takes a snapshot because answer may
                    // close a form and change OpenForms while it is read.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == formType && f.Visible).ToArray())
                        if (answered.Add(form))
                            answer(form);
                };
                // Unlike WhileOpen the timer is not stopped on a match, so each further dialog
                // that run opens is answered too, until the using block disposes the timer after
                // run returns.
                timer.Start();
                run();
            }
            // For example, a double-click that opens the columns editor once gives 1, while a call
            // that opens no matching form gives 0.
            return answered.Count;
        }

        /// <summary>
        /// Clicks the editor's button, which opens a file dialog, and answers it with file and the
        /// dialog's button (Open or Save).
        /// </summary>
        static void ChooseFile(Control editor, string button, string file, string dialogButton)
        {
            // The file dialog shown by the editor's button is recognised by the type name
            // "DialogForm" and answered from Answering's tick while it is modal.
            Answering("DialogForm", dialog =>
            {
                // Of the ComboBoxes directly on the dialog whose exact type is ComboBox,
                // subclasses excluded, the topmost one gets file as its text.
                dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = file;
                // Single throws unless exactly one button carries the given text; clicking it ends
                // the dialog, which lets ClickButton and then Answering return.
                dialog.Controls.OfType<Button>().Single(b => b.Text == dialogButton).PerformClick();
            }, () => ClickButton(editor, button));
        }

        /// <summary>
        /// Depth-first search that checks the item itself before its children and returns the first
        /// item with this label, or null when none has it.
        /// </summary>
        static GridItem Find(GridItem item, string label)
        {
            if (item.Label == label)
                return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = Find(child, label);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Clicks every top-level item with this name on every ToolStrip nested in parent, so a
        /// name matching nothing does nothing; drop-down sub-items are not searched.
        /// </summary>
        static void ClickButton(Control parent, string name)
        {
            foreach (ToolStrip strip in Controls<ToolStrip>(parent))
                foreach (ToolStripItem item in strip.Items)
                    if (item.Name == name)
                        item.PerformClick();
        }

        /// <summary>
        /// Lazily yields, depth-first, each descendant of type TControl, not parent itself, and
        /// still descends into a match, so controls nested in matching ones are found as well.
        /// </summary>
        static System.Collections.Generic.IEnumerable<TControl> Controls<TControl>(Control parent) where TControl : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is TControl)
                    yield return (TControl)control;
                foreach (TControl inner in Controls<TControl>(control))
                    yield return inner;
            }
        }

        /// <summary>
        /// One text column "Name" and one row "first"; the tests count from this, so three columns
        /// after two adds, two rows after one.
        /// </summary>
        static NextGrid NewGrid()
        {
            NextGrid grid = new NextGrid();
            grid.Columns.Add(new nxTextColumn("Name"));
            grid.Rows.Add("first");
            return grid;
        }

        [Fact]
        public void ColumnsEditorAddsColumnsToTheGrid()
        {
            using (NextGrid grid = NewGrid())
            {
                // "DesignerColumns" is the label the property grid shows for the property whose
                // editor is nxColumnsEditor.
                EditInPropertyGrid<nxColumnsEditor>(grid, "DesignerColumns", editor =>
                {
                    ClickButton(editor, "AddNxTextColumnBtn");
                    ClickButton(editor, "AddNxCheckBoxColumnBtn");
                    // Each toolbar button stands inside the form's toolbar.
                    ToolStrip strip = Controls<ToolStrip>(editor).First(s => s.Items.ContainsKey("AddNxTextColumnBtn"));
                    // Each item must be on the main strip, not moved to the overflow, and end
                    // within the strip's width; the item's name is the message when one fails.
                    Assert.All(strip.Items.Cast<ToolStripItem>(), item => Assert.True(item.Placement == ToolStripItemPlacement.Main && item.Bounds.Right <= strip.Width, item.Name));
                });

                // One column from NewGrid plus the two clicks gives 3, and indexes 1 and 2 hold
                // the new columns in click order, each named after its type with 1 appended.
                Assert.Equal(3, grid.Columns.Count);
                Assert.IsType<nxTextColumn>(grid.Columns[1]);
                Assert.Equal("nxTextColumn1", grid.Columns[1].Header.Text);
                Assert.IsType<nxCheckBoxColumn>(grid.Columns[2]);
                Assert.Equal("nxCheckBoxColumn1", grid.Columns[2].Name);
            }
        }

        [Fact]
        public void ViewsEditorAddsViewsToTheGrid()
        {
            using (NextGrid grid = NewGrid())
            {
                // A new grid already has views, so the counts and indexes below are offsets from
                // this starting number.
                int views = grid.Views.Count;

                EditInPropertyGrid<nxViewsEditor>(grid, "DesignerViews", editor =>
                {
                    Assert.StartsWith("Views Editor", editor.Text);
                    ClickButton(editor, "AddNxSlideViewBtn");
                    ClickButton(editor, "AddNxIconViewBtn");
                    // The first item of the "Other" list.
                    Controls<ToolStrip>(editor).SelectMany(s => s.Items.OfType<ToolStripDropDownButton>()).Single(i => i.Name == "AddNxOther").DropDownItems[0].PerformClick();
                    // Delete takes the selected view out of the grid, not only out of the list,
                    // and takes it once when two cells of its row are selected.
                    ClickButton(editor, "AddNxReportViewBtn");
                    NextGrid list = Ui.Field<NextGrid>(editor, "ViewsGrid");
                    // SelectCell takes the column first and then the row, so this chooses row
                    // views + 3, the report view just added, and the next line selects a second
                    // cell in the same row.
                    list.SelectCell(0, views + 3, Keys.None);
                    list.Cells[1, views + 3].Selected = true;
                    ClickButton(editor, "DelViewBtn");
                });

                // Slide, icon and the Other item's view stay, giving views + 3, while the report
                // view added fourth is removed exactly once.
                Assert.Equal(views + 3, grid.Views.Count);
                Assert.IsType<nxSlidesGridView>(grid.Views[views]);
                Assert.IsType<nxIconsGridView>(grid.Views[views + 1]);
                // The first entry of the Other list adds a second nxIconsGridView.
                Assert.IsType<nxIconsGridView>(grid.Views[views + 2]);
            }
        }

        [Fact]
        public void CellsEditorAddsARowOfCellsToTheGrid()
        {
            using (NextGrid grid = NewGrid())
            {
                EditInPropertyGrid<nxCellsEditor>(grid, "DesignerCells", editor => ClickButton(editor, "AddNxRowBtn"));

                // The grid's one row from NewGrid plus the added one gives 2, and cell 1 of the
                // new row holds an InxColumnView.
                Assert.Equal(2, grid.Rows.Count);
                Assert.IsAssignableFrom<InxColumnView>(grid.Rows[1].Cells[1].Value);
            }
        }

        [Fact]
        public void SlidesEditorAddsASlideToTheGrid()
        {
            using (NextGrid grid = NewGrid())
            {
                EditInPropertyGrid<nxSlidesEditor>(grid, "DesignerSlides", editor => ClickButton(editor, "AddNxSlideItemBtn"));

                // A new grid has no slides, so one click gives one, and the added slide carries a
                // SlidesHeight of 50.
                Assert.Equal(1, grid.Slides.Count);
                Assert.Equal(50, grid.Slides[0].SlidesHeight);
            }
        }

        [Fact]
        public void DesignSurfaceGivesTheGridItsSmartTagAndThePanelCollectionItsActions()
        {
            // A DesignSurface with a Form root supplies the designer host; CreateComponent sites
            // the component in its container and creates its designer.
            using (DesignSurface surface = new DesignSurface(typeof(Form)))
            {
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                NextGrid grid = (NextGrid)host.CreateComponent(typeof(NextGrid), "nextGrid1");
                ComponentDesigner designer = (ComponentDesigner)host.GetDesigner(grid);

                Assert.IsType<NextGridControlDesigner>(designer);
                // GetSortedActionItems fixes the order the asserts below compare, with method
                // items and property items checked separately.
                DesignerActionItemCollection items = designer.ActionLists[0].GetSortedActionItems();
                string[] names = items.OfType<DesignerActionMethodItem>().Select(i => i.MemberName).ToArray();
                Assert.Equal(new[] { "EditCells", "EditColumns", "EditSlides", "EditViews", "ShowVersion" }, names);
                Assert.Equal(new[] { "ActiveView", "DockInParent", "MultiSelect" },
                    items.OfType<DesignerActionPropertyItem>().Select(i => i.MemberName).ToArray());

                nxPanelCollection collection = (nxPanelCollection)host.CreateComponent(typeof(nxPanelCollection), "panelCollection1");
                ComponentDesigner panelsDesigner = (ComponentDesigner)host.GetDesigner(collection);
                Assert.IsType<nxPanelCollectionDesigner>(panelsDesigner);
                // For the panel collection only the designer type and a non-empty action list are
                // checked.
                Assert.NotEmpty(panelsDesigner.ActionLists[0].GetSortedActionItems());
            }
        }

        [Fact]
        public void SmartTagOpensTheColumnsEditorOnTheDesignedGrid()
        {
            using (DesignSurface surface = new DesignSurface(typeof(Form)))
            {
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                NextGrid grid = (NextGrid)host.CreateComponent(typeof(NextGrid), "nextGrid1");
                DesignerActionList list = ((ComponentDesigner)host.GetDesigner(grid)).ActionLists[0];
                // Single fails unless the list offers exactly one EditColumns item.
                DesignerActionMethodItem editColumns = list.GetSortedActionItems().OfType<DesignerActionMethodItem>().Single(i => i.MemberName == "EditColumns");
                // The smart tag panel calls the item's method on its list by name (Mono's
                // DesignerActionMethodItem.Invoke is not implemented).
                System.Reflection.MethodInfo method = list.GetType().GetMethod(editColumns.MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);

                // Invoke blocks while the columns editor is shown, and WhileOpen adds a text
                // column and closes it; an exception from the method arrives wrapped in a
                // TargetInvocationException.
                WhileOpen<nxColumnsEditor>(() => method.Invoke(list, null), editor => ClickButton(editor, "AddNxTextColumnBtn"));

                Assert.Equal(1, grid.Columns.Count);
                // The column is sited in the host's container, showing the editor added it through
                // the designer host and not only to the grid's collection.
                Assert.Same(host.Container, grid.Columns[0].Site.Container);
                // EndsWith accepts any prefix the host puts before the column's own name.
                Assert.EndsWith("nxTextColumn1", grid.Columns[0].Site.Name);
            }
        }

        [Fact]
        public void SmartTagDockInParentSetsTheGridThroughTheDesigner()
        {
            using (DesignSurface surface = new DesignSurface(typeof(Form)))
            {
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                NextGrid grid = (NextGrid)host.CreateComponent(typeof(NextGrid), "nextGrid1");
                IComponentChangeService changes = (IComponentChangeService)host.GetService(typeof(IComponentChangeService));
                int changed = 0;
                changes.ComponentChanged += delegate { changed++; };
                DesignerActionList list = ((ComponentDesigner)host.GetDesigner(grid)).ActionLists[0];
                // TypeDescriptor finds DockInParent as a property of the action list, which is how
                // a smart tag panel reads and writes it.
                PropertyDescriptor dock = TypeDescriptor.GetProperties(list)["DockInParent"];

                dock.SetValue(list, true);
                // Set a second time while the grid is already docked; changed >= 1 leaves open
                // whether a repeated set raises ComponentChanged again.
                dock.SetValue(list, true);

                Assert.Equal(DockStyle.Fill, grid.Dock);
                Assert.True((bool)dock.GetValue(list));
                // The change arrives through the designer's change service rather than only as a
                // direct Dock assignment.
                Assert.True(changed >= 1);
            }
        }

        [Fact]
        public void ConvertersExpandAndConvertInAPropertyGrid()
        {
            using (nxDivider divider = new nxDivider())
            using (PropertyGrid propertyGrid = new PropertyGrid())
            {
                propertyGrid.SelectedObject = divider;
                GridItem root = propertyGrid.SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;
                GridItem line = null;
                // The loop keeps the last property of type nxLineStyle and finds it by
                // DisplayName, the text the property grid shows; with no such property line stays
                // null.
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(divider))
                    if (property.PropertyType == typeof(nxLineStyle))
                        line = Find(root, property.DisplayName);

                // Expandable means the property's converter supplies sub-properties that show as
                // child items.
                Assert.True(line.Expandable);
                GridItem width = line.GridItems.Cast<GridItem>().Single(i => i.Label == "Width");
                // The string "3" is converted as typed text would be and written to the object
                // line.Value returns, so the next line passes only if line.Value gives back that
                // object or one showing the change.
                width.PropertyDescriptor.SetValue(line.Value, width.PropertyDescriptor.Converter.ConvertFromString("3"));
                Assert.Equal(3, ((nxLineStyle)line.Value).Width);
                Assert.Equal("3", width.PropertyDescriptor.Converter.ConvertToString(((nxLineStyle)line.Value).Width));
            }
        }

        [Fact]
        public void ViewsEditorShowsTheViewOfTheChosenRow()
        {
            using (NextGrid grid = NewGrid())
            {
                // The new grid's views come first and the slides view after them, so row 1 of the
                // editor's list stands for grid.Views[1].
                grid.Views.Add(new nxSlidesGridView());
                object shown = null;

                EditInPropertyGrid<nxViewsEditor>(grid, "DesignerViews", editor =>
                {
                    NextGrid list = Controls<NextGrid>(editor).Single();
                    list.SelectCell(0, 1, Keys.None);
                    // Captured inside the callback and checked only after the editor closes, so
                    // WhileOpen has finished before the assert runs.
                    shown = Controls<nxPropertyEditor>(editor).Single().SelectedObject;
                });

                Assert.Same(grid.Views[1], shown);
            }
        }

        [Fact]
        public void ColumnsEditorMovesAndDeletesTheChosenColumn()
        {
            using (NextGrid grid = NewGrid())
            {
                nxUserColumn first = grid.Columns[0];
                nxNumberColumn second = new nxNumberColumn();
                grid.Columns.Add(second);

                EditInPropertyGrid<nxColumnsEditor>(grid, "DesignerColumns", editor =>
                {
                    // Row 1 is the number column added above; Up moves it in the grid at once,
                    // before the editor closes, and the property editor follows the moved column.
                    Controls<NextGrid>(editor).Single().SelectCell(0, 1, Keys.None);
                    ClickButton(editor, "UpButton");
                    Assert.Same(second, grid.Columns[0]);
                    Assert.Same(second, Controls<nxPropertyEditor>(editor).Single().SelectedObject);
                    // Delete removes the chosen column, the number column, leaving only the first
                    // one.
                    ClickButton(editor, "DelColumnBtn");
                });

                Assert.Equal(1, grid.Columns.Count);
                Assert.Same(first, grid.Columns[0]);
            }
        }

        [Fact]
        public void ViewsEditorShowsTheTypeColumnAndEnablesQuickModeOnThePaintedView()
        {
            using (NextGrid grid = NewGrid())
            {
                EditInPropertyGrid<nxViewsEditor>(grid, "DesignerViews", editor =>
                {
                    NextGrid list = Controls<NextGrid>(editor).Single();
                    CheckBox quickMode = Controls<CheckBox>(editor).Single();
                    Assert.True(list.Columns[1].Visible);
                    Assert.True(list.Columns[2].Visible);
                    // Cell 1 of each row holds the view's type name; the new grid's first view is
                    // a report view.
                    Assert.Equal("nxReportGridView", list.Rows[0].Cells[1].Value);
                    list.Focus();
                    // Focus and Refresh make the list paint before the quick mode box is checked,
                    // which the test expects to be enabled once the view is painted.
                    list.Refresh();
                    Assert.True(quickMode.Enabled);
                });
            }
        }

        [Fact]
        public void ViewsEditorAtRunTimeOpensTheColumnsEditorOnceOnADoubleClickedReportView()
        {
            using (NextGrid grid = NewGrid())
            {
                int opened = 0;
                EditInPropertyGrid<nxViewsEditor>(grid, "DesignerViews", editor =>
                {
                    NextGrid list = Controls<NextGrid>(editor).Single();
                    list.SelectCell(0, 0, Keys.None);
                    // Each columns editor that the double-click opens is closed unanswered and
                    // counted, so 1 means it opened exactly once.
                    opened = Answering("nxColumnsEditor", columns => columns.Close(), () => Ui.Raise(list, "OnDoubleClick", EventArgs.Empty));
                });

                // The grid was never sited, so this runs the editor the way it runs outside a
                // designer.
                Assert.Null(grid.Site);
                Assert.Equal(1, opened);
            }
        }

        [Fact]
        public void ViewsEditorListFollowsAddsAndMoves()
        {
            using (NextGrid grid = NewGrid())
            {
                EditInPropertyGrid<nxViewsEditor>(grid, "DesignerViews", editor =>
                {
                    NextGrid list = Controls<NextGrid>(editor).Single();
                    ClickButton(editor, "AddNxSlideViewBtn");
                    ClickButton(editor, "AddNxListViewBtn");
                    // Two adds giving three rows means the new grid's views show as one row, and
                    // the status strip counts the same three.
                    Assert.Equal(3, list.Rows.Count);
                    Assert.Equal("Total View(s): 3", Controls<StatusStrip>(editor).Single().Items[0].Text);
                    // Row 2 is the view added last, whose type is nxRowGridView; two Ups take it
                    // to index 0 in both the grid and the list.
                    list.SelectCell(0, 2, Keys.None);
                    ClickButton(editor, "UpButton");
                    ClickButton(editor, "UpButton");
                    Assert.IsType<nxRowGridView>(grid.Views[0]);
                    Assert.Equal("nxRowGridView", list.Rows[0].Cells[1].Value);
                    ClickButton(editor, "DownButton");
                    Assert.Equal("nxRowGridView", list.Rows[1].Cells[1].Value);
                });

                // The Down after the two Ups leaves the row view at index 1 once the editor has
                // closed.
                Assert.IsType<nxRowGridView>(grid.Views[1]);
            }
        }

        [Fact]
        public void SlidesEditorListsOneRowPerSlideAndRebuildsItsListsOnLoadAndClear()
        {
            using (NextGrid grid = NewGrid())
            {
                grid.Slides.Add(new nxSlide());
                EditInPropertyGrid<nxSlidesEditor>(grid, "DesignerSlides", editor =>
                {
                    NextGrid list = Controls<NextGrid>(editor).Single();
                    ComboBox slides = Controls<ComboBox>(editor).Single(c => c.Name == "comboBox1");
                    // The slide the grid holds is listed when the editor opens.
                    Assert.Same(grid.Slides[0], list.Rows.Cast<nxGridRow>().Single().Tag);
                    ClickButton(editor, "AddNxSlideItemBtn");
                    Assert.Equal(2, list.Rows.Count);
                    // The combo box lists slide indexes as boxed ints, one per slide.
                    Assert.Equal(new object[] { 0, 1 }, slides.Items.Cast<object>().ToArray());
                    // The two slides are saved, a third added, and the file loaded back through
                    // the open file dialog.
                    string file = Path.GetTempFileName();
                    // The file holds two slides, a third is added after saving, and loading must
                    // replace the list, giving two rows again.
                    grid.Slides.ToXml(file);
                    ClickButton(editor, "AddNxSlideItemBtn");
                    ChooseFile(editor, "loadSlideBtn", file, "Open");
                    File.Delete(file);
                    Assert.Equal(2, list.Rows.Count);
                    // The row's Tag is the grid's own slide object, so the list is rebuilt from
                    // the loaded slides.
                    Assert.Same(grid.Slides[1], list.Rows[1].Tag);
                    Assert.Equal(new object[] { 0, 1 }, slides.Items.Cast<object>().ToArray());
                    // The "ClearColumns?" message box is answered OK.
                    Answering("MessageBoxForm", box => box.DialogResult = DialogResult.OK, () => ClickButton(editor, "ClrColumnBtn"));
                    Assert.Equal(1, list.Rows.Count);
                    Assert.Same(grid.Slides[0], list.Rows[0].Tag);
                    // Clear leaves a single slide, and the list and the index combo box are
                    // rebuilt to match it.
                    Assert.Equal(new object[] { 0 }, slides.Items.Cast<object>().ToArray());
                });

                Assert.Equal(1, grid.Slides.Count);
            }
        }

        [Fact]
        public void CellsEditorMovesTheChosenRowUpAndDown()
        {
            using (NextGrid grid = NewGrid())
            {
                nxCheckBoxColumn done = new nxCheckBoxColumn();
                grid.Columns.Add(done);
                EditInPropertyGrid<nxCellsEditor>(grid, "DesignerCells", editor =>
                {
                    // The list opens with the grid's columns.
                    NextGrid list = Controls<NextGrid>(editor).Single();
                    // Row 1 is the checkbox column; Up moves it to index 0 in the grid, the text
                    // column follows to index 1 with its value "first", and the selection moves
                    // with the row.
                    list.SelectCell(1, 1, Keys.None);
                    ClickButton(editor, "UpButton");
                    Assert.Same(done, list.Rows[0].Cells[1].ColumnObject);
                    Assert.Same(done, grid.Columns[0]);
                    Assert.Equal("first", grid.Cells[1, 0].Value);
                    Assert.Equal(0, list.SelectedRow);
                    ClickButton(editor, "DownButton");
                    Assert.Same(done, list.Rows[1].Cells[1].ColumnObject);
                    Assert.Same(done, grid.Columns[1]);
                    // After Down, the column at display position 0 is not the checkbox column
                    // either, so both the index and the position follow the move.
                    Assert.NotSame(done, grid.Columns.PositionColumn(0));
                    ClickButton(editor, "UpButton");
                    // Add lists the grid's columns again, in the order Up gave them.
                    ClickButton(editor, "AddNxRowBtn");
                    // Up puts the checkbox column back first, and the rebuilt list shows it in row
                    // 0.
                    Assert.Same(done, list.Rows[0].Cells[1].ColumnObject);
                });
            }
        }

        [Fact]
        public void CellsEditorDeleteAndClearTakeTheColumnsOutOfTheGrid()
        {
            using (NextGrid grid = NewGrid())
            {
                grid.Columns.Add(new nxCheckBoxColumn());
                EditInPropertyGrid<nxCellsEditor>(grid, "DesignerCells", editor =>
                {
                    // Delete removes the checkbox column from the grid itself, leaving the single
                    // text column.
                    ClickButton(editor, "DelRowBtn");
                    Assert.IsType<nxTextColumn>(Assert.Single(grid.Columns.Cast<nxUserColumn>()));
                    ClickButton(editor, "ClrRowBtn");
                    Assert.Empty(grid.Columns);
                    Assert.Equal("0 columns", Controls<StatusStrip>(editor).Single().Items[0].Text);
                    // With no column left, Add and Add Other are not offered.
                    ToolStripItem[] adds = Controls<ToolStrip>(editor).SelectMany(strip => strip.Items.Cast<ToolStripItem>()).Where(item => item.Name.StartsWith("AddNx")).ToArray();
                    // Items named AddNx…: exactly two, and neither is enabled once no column
                    // remains.
                    Assert.Equal(2, adds.Length);
                    Assert.DoesNotContain(adds, item => item.Enabled);
                });
            }
        }

        [Fact]
        public void CellsEditorLoadsTheColumnsItSaved()
        {
            using (NextGrid grid = NewGrid())
            {
                nxNumberColumn amount = new nxNumberColumn();
                amount.Name = "Amount";
                amount.Width = 120;
                grid.Columns.Add(amount);
                grid.Columns.Add(new nxDateColumn { DefaultValue = new DateTime(2026, 12, 9) });
                // The number column's cell in the first row gets 5.0, which must survive the load
                // on top.
                grid.Cells[1, 0].Value = 5.0;
                // A unique path that does not exist yet, so the save dialog writes a new file.
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
                EditInPropertyGrid<nxCellsEditor>(grid, "DesignerCells", editor =>
                {
                    ChooseFile(editor, "saveCellsBtn", file, "Save");
                    // Loaded on top, the file's columns follow the ones there, which keep their values.
                    ChooseFile(editor, "loadCellsBtn", file, "Open");
                    Assert.Equal(6, grid.Columns.Count);
                    // The three loaded columns add null cells, while the first three keep "first"
                    // and 5.0.
                    Assert.Equal(new object[] { "first", 5.0, null, null, null, null }, grid.Rows[0].Cells.ConvertAll(cell => cell.Value));
                    ClickButton(editor, "ClrRowBtn");
                    ChooseFile(editor, "loadCellsBtn", file, "Open");
                    NextGrid list = Controls<NextGrid>(editor).Single();
                    // After Clear, loading gives only the file's three columns, one list row each.
                    Assert.Equal(3, list.Rows.Count);
                    // A loaded row, chosen, shows its column's view in the property grid.
                    list.SelectCell(1, 1, Keys.None);
                    Assert.IsAssignableFrom<InxColumnView>(Controls<PropertyGrid>(editor).Single().SelectedObject);
                    Assert.Equal("3 columns", Controls<StatusStrip>(editor).Single().Items[0].Text);
                });
                // Deleted after the editor closes, once no further load needs it.
                File.Delete(file);

                Assert.IsType<nxTextColumn>(grid.Columns[0]);
                nxNumberColumn loaded = Assert.IsType<nxNumberColumn>(grid.Columns[1]);
                Assert.Equal("Amount", loaded.Name);
                Assert.Equal(120, loaded.Width);
                // DefaultValue, of type object, comes back in the column's own type.
                Assert.Equal(0.0, loaded.DefaultValue);
                Assert.Equal(new DateTime(2026, 12, 9), grid.Columns[2].DefaultValue);
            }
        }

        [Fact]
        public void PanelDesignersAddAPanelAndKeepTheDesignedPanelsNames()
        {
            using (DesignSurface surface = new DesignSurface(typeof(Form)))
            {
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                Control view = (Control)surface.View;
                nxPanelCollection collection = (nxPanelCollection)host.CreateComponent(typeof(nxPanelCollection), "panelCollection1");
                ((Control)host.RootComponent).Controls.Add(collection);
                // Creates the view's controls, with the collection added to the root form, before
                // the designer adds panels to it.
                view.CreateControl();
                DesignerActionList list = ((ComponentDesigner)host.GetDesigner(collection)).ActionLists[0];
                // OnAddPanel is non-public, so it is called by reflection the way a smart tag verb
                // would run it.
                list.GetType().GetMethod("OnAddPanel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(list, null);

                // One call adds exactly one panel, sited in the host's container and made the
                // selected one.
                nxPanel panel = Assert.IsType<nxPanel>(Assert.Single(collection.Panels.Cast<Control>()));
                Assert.Same(host.Container, panel.Site.Container);
                Assert.Same(panel, collection.SelectedPanel);
                // Three panels: Previous, Next and Remove select the previous, next and a remaining one.
                Action<string> action = name => list.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(list, null);
                action("OnAddPanel");
                action("OnAddPanel");
                action("OnPrevPanel");
                // With three panels and the last selected, Previous goes from index 2 to 1.
                Assert.Equal(1, collection.SelectedIndex);
                action("OnPrevPanel");
                // Previous on the first panel keeps it, as Next on the last does.
                action("OnPrevPanel");
                Assert.Equal(0, collection.SelectedIndex);
                // Previous twice more stays at 0, then Next goes to 1, while the first panel keeps
                // index 0.
                action("OnNextPanel");
                Assert.Equal(1, collection.SelectedIndex);
                Assert.Same(panel, collection.Panels[0]);
                action("OnRemovePanel");
                Assert.Equal(2, collection.Panels.Count);
                // Removing the selected panel at index 1 leaves two, with index 0 selected.
                Assert.Equal(0, collection.SelectedIndex);
                // A removed panel is gone from the host too.
                action("OnRemovePanel");
                action("OnRemovePanel");
                // After all three are removed only the root form and the collection remain in the
                // container, so each removed panel was taken out of the host as well.
                Assert.Equal(new IComponent[] { host.RootComponent, collection }, host.Container.Components.Cast<IComponent>().ToArray());

                nxFlipPanel flip = (nxFlipPanel)host.CreateComponent(typeof(nxFlipPanel), "flipPanel1");
                nxHeaderPanel header = (nxHeaderPanel)host.CreateComponent(typeof(nxHeaderPanel), "headerPanel1");
                Assert.IsType<nxFlipPanelDesigner>(host.GetDesigner(flip));
                Assert.Equal("flipPanel1", flip.Site.Name);
                // Each panel type keeps the name it was created with in its site.
                Assert.Equal("headerPanel1", header.Site.Name);
            }
        }

        [Fact]
        public void ColumnRegistrationWritesItsFilesAndListsTheSharedColumns()
        {
            // The shared config folder sits beside the executable and the per-user data folder one
            // level above UserAppDataPath; both are cleaned up in the finally block.
            string config = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "config");
            string data = Path.Combine(Path.GetDirectoryName(Application.UserAppDataPath), "data");
            System.Reflection.Assembly asm = typeof(NextGrid).Assembly;
            // An installer with an empty context, as a setup program passes (the tests do not
            // reference System.Configuration.Install, so it is made and passed by reflection).
            Type installerType = asm.GetReferencedAssemblies().Where(a => a.Name == "System.Configuration.Install")
                .Select(a => System.Reflection.Assembly.Load(a).GetType("System.Configuration.Install.Installer")).Single();
            object installer = Activator.CreateInstance(installerType);
            // The installer's Context is a new InstallContext made with no arguments.
            installerType.GetProperty("Context").SetValue(installer, Activator.CreateInstance(installerType.Assembly.GetType("System.Configuration.Install.InstallContext")));
            // Calls the named public static method of nxColumnRegistration with the installer, the
            // column type and the grid's assembly.
            Action<string, Type> call = (name, column) => typeof(nxColumnRegistration).GetMethod(name).Invoke(null, new object[] { installer, column, asm });
            try
            {
                call("InstallColumn", typeof(nxTextColumn));
                call("InstallColumn", typeof(nxNumberColumn));
                call("InstallColumn", typeof(nxCheckBoxColumn));
                call("UninstallColumn", typeof(nxTextColumn));
                call("InstallColumn", typeof(nxProgressColumn));

                // Text, number and checkbox installed, text uninstalled and progress installed
                // leave three names, compared in sorted order.
                Assert.Equal(new[] { "WelroNix.nxCheckBoxColumn", "WelroNix.nxNumberColumn", "WelroNix.nxProgressColumn" },
                    nxColumnRegistration.ListRegisteredColumns().Keys.OrderBy(k => k).ToArray());

                // A newer assembly in the user file, before another user entry, is listed.
                string user = Path.Combine(data, "WelroNix.Columns.Column.config");
                var doc = new System.Xml.XmlDocument();
                doc.Load(user);
                // The first item element of the user file; the last assertion shows it is the
                // progress column's entry.
                var progress = (System.Xml.XmlElement)doc.DocumentElement.SelectSingleNode("item");
                // The same assembly identity with its version string replaced by 99.0.0.0.
                string newer = asm.ToString().Replace("Version=" + asm.GetName().Version, "Version=99.0.0.0");
                progress.SetAttribute("Assembly", newer);
                var number = (System.Xml.XmlElement)progress.CloneNode(true);
                // A copy of that entry for the number column, with the current assembly, is
                // appended after it.
                number.SetAttribute("XmlClass", "WelroNix.nxNumberColumn");
                number.SetAttribute("Assembly", asm.ToString());
                doc.DocumentElement.AppendChild(number);
                doc.Save(user);
                // The progress column is listed with the newer assembly written into the user
                // file.
                Assert.Equal(newer, nxColumnRegistration.ListRegisteredColumns()["WelroNix.nxProgressColumn"]);
            }
            finally
            {
                // Both files are removed even when an assert fails, and the config folder goes if
                // it still exists.
                File.Delete(Path.Combine(config, "WelroNix.Columns.Column.config"));
                File.Delete(Path.Combine(data, "WelroNix.Columns.Column.config"));
                if (Directory.Exists(config))
                    Directory.Delete(config);
            }
        }

        [Fact]
        public void AColumnIsSetUpBeforeItJoinsAGridAndItsGridWritesItsXml()
        {
            using (NextGrid grid = new NextGrid())
            {
                nxTextColumn column = new nxTextColumn("Wide");
                // Width and MinWidth are set before the column joins the grid, so the round trip
                // checks they are kept.
                column.Width = 120;
                column.MinWidth = 20;
                grid.Columns.Add(column);
                grid.Rows.Add("a");

                string xml = grid.Xml;
                // Assigning the grid's own Xml back must leave one column and one row, so loading
                // replaces the grid's contents rather than adding to them.
                grid.Xml = xml;

                Assert.Equal(1, grid.Columns.Count);
                Assert.Equal(120, grid.Columns[0].Width);
                Assert.Equal(20, grid.Columns[0].MinWidth);
                Assert.Equal("a", grid.Rows[0].Cells[0].Value);
            }
        }
    }
}
