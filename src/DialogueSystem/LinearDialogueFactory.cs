using Braravex.Unity.Engine.Localization;
using UnityEngine;

namespace DialogueSystem
{
    /// <summary>Creates dialogues that play a linear series of texts and end with a single option. Such dialogs
    /// are useful to quickly create dialogs for e.g. riddles.</summary>
    public class LinearDialogueFactory
    {
        private readonly string UID = "MESSAGE";

        //(Constructors)
        public LinearDialogueFactory()
        {
        }

        public Dialogue Create(params LocalizationKey[] texts)
        {
            var dlg = new Dialogue();

            var msg = dlg.CreateMessage(UID, texts[0]);
            for (int i = 1; i < texts.Length; i++)
            {
                msg.AddText(texts[i]);
            }
            dlg.SetStartMessage(UID);
            dlg.Validate();

            return dlg;
        }
    }
}
