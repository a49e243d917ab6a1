// Stand-in for Infragistics.Win.UltraWinGrid of the commercial Infragistics control library (not
// available here): a DataGridView over a DataTable, with the grid's rows, cells and layout settings.
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public enum AutoFitStyle { None, ResizeAllColumns }

	public enum AllowColSizing { Default, Free }

	public enum RowSizingArea { Default, EntireRow }

	public enum SelectType { Default, Single }

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

	public class InitializeLayoutEventArgs : EventArgs
	{
		private readonly UltraGridLayout layout;

		public InitializeLayoutEventArgs(UltraGridLayout layout)
		{
			this.layout = layout;
		}

		public UltraGridLayout Layout { get { return layout; } }
	}

	public class UltraGridOverride
	{
		private readonly UltraGrid grid;

		internal UltraGridOverride(UltraGrid grid)
		{
			this.grid = grid;
		}

		/// <summary>
		/// These four settings are only stored in this stub; in Infragistics they govern how
		/// columns and rows can be resized and how cells and columns are selected.
		/// </summary>
		public AllowColSizing AllowColSizing { get; set; }
		public RowSizingArea RowSizingArea { get; set; }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }

		public DefaultableBoolean RowSelectors
		{
			get { return grid.RowHeadersVisible ? DefaultableBoolean.True : DefaultableBoolean.False; }
			set { grid.RowHeadersVisible = value != DefaultableBoolean.False; }
		}
	}

	public class UltraGridColumn
	{
		private readonly UltraGrid grid;
		private readonly string key;

		internal UltraGridColumn(UltraGrid grid, string key)
		{
			this.grid = grid;
			this.key = key;
		}

		public int Width
		{
			get { return grid.Columns.Contains(key) ? grid.Columns[key].Width : 0; }
			set
			{
				if (grid.Columns.Contains(key))
				{
					grid.Columns[key].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
					grid.Columns[key].Width = value;
				}
			}
		}
	}

	public class ColumnsCollection
	{
		private readonly UltraGrid grid;

		internal ColumnsCollection(UltraGrid grid)
		{
			this.grid = grid;
		}

		public UltraGridColumn this[string key] { get { return new UltraGridColumn(grid, key); } }
	}

	/// <summary>The grid shows one band: the bound table.</summary>
	public class UltraGridBand
	{
		private readonly ColumnsCollection columns;

		internal UltraGridBand(UltraGrid grid)
		{
			columns = new ColumnsCollection(grid);
		}

		public ColumnsCollection Columns { get { return columns; } }
	}

	public class BandsCollection
	{
		private readonly UltraGridBand band;

		internal BandsCollection(UltraGrid grid)
		{
			band = new UltraGridBand(grid);
		}

		public UltraGridBand this[int index]
		{
			get
			{
				// Only band 0 exists here; the real grid gives a band for each level of
				// hierarchical data.
				if (index != 0)
					throw new ArgumentOutOfRangeException("index");
				return band;
			}
		}
	}

	public class UltraGridLayout
	{
		private readonly UltraGrid grid;
		private readonly UltraGridOverride gridOverride;
		private readonly BandsCollection bands;
		private Appearance appearance;

		internal UltraGridLayout(UltraGrid grid)
		{
			this.grid = grid;
			gridOverride = new UltraGridOverride(grid);
			bands = new BandsCollection(grid);
		}

		public UltraGridOverride Override { get { return gridOverride; } }
		public BandsCollection Bands { get { return bands; } }

		public Appearance Appearance
		{
			get { return appearance; }
			// Only BackColor is taken from the layout's appearance here, as the grid's background;
			// the layout's other appearance settings have no effect.
			set { appearance = value; grid.BackgroundColor = value.BackColor; }
		}

		public AutoFitStyle AutoFitStyle
		{
			get { return grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? AutoFitStyle.ResizeAllColumns : AutoFitStyle.None; }
			set { grid.AutoSizeColumnsMode = value == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
		}
	}

	public class UltraGridCell
	{
		private readonly DataRowView row;
		private readonly string key;

		internal UltraGridCell(DataRowView row, string key)
		{
			this.row = row;
			this.key = key;
		}

		public object Value
		{
			get { return row[key]; }
			set { row[key] = value; }
		}
	}

	public class CellsCollection
	{
		private readonly DataRowView row;

		internal CellsCollection(DataRowView row)
		{
			this.row = row;
		}

		public UltraGridCell this[string key] { get { return new UltraGridCell(row, key); } }
	}

	/// <summary>A row of the bound table, as the grid shows it.</summary>
	public class UltraGridRow
	{
		private readonly DataRowView row;

		internal UltraGridRow(DataRowView row)
		{
			this.row = row;
		}

		public CellsCollection Cells { get { return new CellsCollection(row); } }

		public void Delete()
		{
			row.Delete();
		}
	}

	public class RowsCollection
	{
		private readonly DataView view;

		internal RowsCollection(DataView view)
		{
			this.view = view;
		}

		public int Count { get { return view == null ? 0 : view.Count; } }
		public UltraGridRow this[int index] { get { return new UltraGridRow(view[index]); } }
	}

	/// <summary>
	/// A DataGridView bound to a DataTable. Rows and ActiveRow read the table itself (with the cell
	/// being edited committed), so they hold whether or not the grid is on screen.
	/// </summary>
	public class UltraGrid : DataGridView, ISupportInitialize
	{
		private readonly UltraGridLayout layout;
		private DataTable table;

		public event InitializeLayoutEventHandler InitializeLayout;

		public UltraGrid()
		{
			layout = new UltraGridLayout(this);
			AllowUserToAddRows = false;
		}

		public UltraGridLayout DisplayLayout { get { return layout; } }

		public new object DataSource
		{
			get { return table; }
			set
			{
				// Only a DataTable is accepted here; other sources the Infragistics grid binds to,
				// such as a DataSet or a DataView, fail this cast.
				table = (DataTable)value;
				base.DataSource = table;
			}
		}

		public new RowsCollection Rows
		{
			get
			{
				EndEdit();
				return new RowsCollection(table == null ? null : table.DefaultView);
			}
		}

		public UltraGridRow ActiveRow
		{
			get
			{
				EndEdit();
				DataRowView row = CurrentRow == null ? null : CurrentRow.DataBoundItem as DataRowView;
				return row == null ? null : new UltraGridRow(row);
			}
		}

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>Raises InitializeLayout whenever the columns of the bound table are made.</summary>
		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
		{
			base.OnDataBindingComplete(e);
			if (e.ListChangedType == ListChangedType.Reset && InitializeLayout != null)
				InitializeLayout(this, new InitializeLayoutEventArgs(layout));
		}
	}
}
