using System;
using Braravex.Engine.UI;

namespace Braravex.ScoreSystem.View
{
    public class ScoreView : PrimaryView
    {
        public event Action OnBtnBackPressed;
    }
}
