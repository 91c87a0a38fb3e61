/*
 * Displays one key/value pair as two text labels inside a prefab, and can set the entry's layout
 * height to match the taller label.
 */
using Braravex.Extensions;
using Braravex.Unity.Engine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.ViewSystem
{
    public class DictionaryEntryWidget : UIWidget
    {
        public DictionaryEntryWidget(string pathPrefabRoot) : base ( pathPrefabRoot ) {
            

            // Both labels are looked up by child name, so the prefab must contain objects named
            // TxtKey and TxtValue.
            this.txtKey = this.Root.FindComponent<Text>(NAME_TXT_KEY);
            this.txtValue = this.Root.FindComponent<Text>(NAME_TXT_VALUE);

            this.Root.gameObject.SetActive(true);
        }

        public void Update <TKey, TValue> ( KeyValuePair<TKey,TValue> kvp )
        {
            Update(kvp.Key, kvp.Value);
        }

        public void Update <TKey, TValue> ( TKey key, TValue value )
        {
            // Key and value are shown through ToString, so a null key or value throws.
            this.txtKey.text = key.ToString();
            this.txtValue.text = value.ToString();
        }

        public void UpdateHeight ()
        {
             // Uses the larger of the two labels' sizeDelta heights as the preferred height. The
             // root must carry a LayoutElement.
             var maxHeight = Mathf.Max(txtKey.rectTransform.sizeDelta.y, txtValue.rectTransform.sizeDelta.y);

            var layoutElem = Root.GetComponent<LayoutElement>();

            layoutElem.preferredHeight = maxHeight;

            Debug.Log("Adjust MaxHeight of DictionaryEntryWidget: " + maxHeight + "(KeyText:" + txtKey.text + ")");
        }

        protected readonly Text             txtKey;
        protected readonly Text             txtValue;

        private const string                NAME_TXT_KEY		= "TxtKey";
		private const string                NAME_TXT_VALUE		= "TxtValue";
    }
}
