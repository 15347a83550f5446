// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which no package
// registry here serves: a ListView that shows model objects as items by their ToString() and hides
// those that its ModelFilter refuses. It holds only the members that HammerThemes calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public interface IModelFilter
	{
		bool Filter(object modelObject);
	}

	public class ObjectListView : ListView
	{
		private List<object> objects = new List<object>();

		private IModelFilter modelFilter;

		public ObjectListView() {
			View = View.List;
			MultiSelect = false;
			HideSelection = false;
		}

		public bool UseFiltering { get; set; }

		public IModelFilter ModelFilter {
			get { return modelFilter; }
			set {
				modelFilter = value;
				BuildList();
			}
		}

		public object SelectedObject => SelectedItems.Count > 0 ? SelectedItems[0].Tag : null;

		public void SetObjects(IEnumerable collection) {
			objects = collection?.Cast<object>().ToList() ?? new List<object>();
			BuildList();
		}

		public void RefreshObject(object modelObject) {
			foreach (ListViewItem item in Items) {
				if (item.Tag == modelObject) {
					item.Text = modelObject.ToString();
				}
			}
		}

		private void BuildList() {
			var selected = SelectedObject;
			BeginUpdate();
			Items.Clear();
			foreach (var model in objects.Where(o => !UseFiltering || modelFilter == null || modelFilter.Filter(o))) {
				Items.Add(new ListViewItem(model.ToString()) { Tag = model, Selected = model == selected });
			}
			EndUpdate();
		}
	}
}
