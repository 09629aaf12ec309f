/*
 * Extension helpers for a DevExpress combo box: FillWithItems rebuilds the item list in one
 * batched update, with an optional leading blank entry, and SelectItem selects the first item of
 * type T that matches a predicate.
 */
namespace QuaneLin.DLP {
  using System;
  using System.Collections.Generic;
  using DevExpress.XtraEditors;

  public static class ComboBoxEditExtension {
    public static void FillWithItems<T>(this ComboBoxEdit control, IEnumerable<T> items, bool isAddEmpty = false, string emptyItemText = null) {
      var collection = control.Properties.Items;
      // EndUpdate sits in finally so the collection does not stay in update mode if enumerating
      // items throws.
      collection.BeginUpdate();
      try {
        collection.Clear();
        if(isAddEmpty) {
          if(string.IsNullOrEmpty(emptyItemText)) {
            collection.Add(string.Empty);
          } else {
            collection.Add(emptyItemText);
          }
        }
        foreach(var item in items) {
          collection.Add(item);
        }
      } finally {
        collection.EndUpdate();
      }
    }

    public static void SelectItem<T>(this ComboBoxEdit control, Func<T, bool> predicate)
        where T : class {
      foreach(var item in control.Properties.Items) {
        // Items of other types, such as the blank string entry, are skipped; if nothing matches,
        // the current selection is left unchanged.
        if(item is T) {
          var tItem = item as T;
          if(predicate(tItem)) {
            control.SelectedItem = tItem;
            break;
          }
        }
      }
    }
  }
}
