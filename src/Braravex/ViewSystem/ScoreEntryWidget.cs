/*
 * A key/value entry widget bound to the statistics entry prefab. It has its own height adjustment
 * that also logs whether the root and the key label are active.
 */
using Braravex.Extensions;
using Braravex.Unity.Engine;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.ViewSystem
{
	public class ScoreEntryWidget : DictionaryEntryWidget
	{
        public ScoreEntryWidget () : base (PATH_PREFAB_ROOT) {}

        /// <summary>
        /// This method is not virtual, so this version runs only when called through a
        /// ScoreEntryWidget reference. Through a DictionaryEntryWidget reference, the base version
        /// runs instead.
        /// </summary>
        public void UpdateHeight ()
        {
            var maxHeight = Mathf.Max(this.txtKey.rectTransform.sizeDelta.y, this.txtValue.rectTransform.sizeDelta.y);

            Debug.Log("IsRootActive=" + this.Root.gameObject.activeSelf + ", IsTextActive=" + this.txtKey.gameObject.activeSelf);

            var layoutElem = Root.GetComponent<LayoutElement>();

            layoutElem.preferredHeight = maxHeight;

            Debug.Log("Adjust MaxHeight of DictionaryEntryWidget: " + maxHeight + " (KeyText:" + txtKey.text + ")");
        }


		private const string 	PATH_PREFAB_ROOT	= "Prefabs/UI/Score/PnlStatisticsEntry";
	}
}
