/*
 * Keeps a serialized list of WidgetData, with add, remove, indexed access and sorting by Id.
 * OnEnable creates the list when it is null so the other methods can use it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WidgetDatabase : ScriptableObject {

	[SerializeField] private List<WidgetData> database;

	private void OnEnable() {
		if (database == null)
			database = new List<WidgetData>();
	}

	public void Add(WidgetData widget) {
		database.Add(widget);
	}

	public void Remove(WidgetData widget) {
		database.Remove(widget);
	}

	public void RemoveAt(int index) {
		database.RemoveAt(index);
	}

	public int COUNT {
		get { return database.Count; }
	}

	public WidgetData GetWidget(int index) {
		// An out-of-range index throws.
		return database.ElementAt(index);
	}

	public void SortAlphabeticallyAtoZ() {
		// Ids are compared as strings, so numeric ids sort as text, for example "10" before "9".
		database.Sort(delegate(WidgetData x, WidgetData y){return string.Compare(x.Id.ToString(), y.Id.ToString());});
	}

	/// <summary>
	/// Returns the stored list itself, so changes made by callers change the database.
	/// </summary>
	public List<WidgetData> GetDatabase() {
		return database;
	}
}
