// Stand-in for I2 Localization's Localize and LanguageSource components: no behaviour beyond the static MainTranslation.
using UnityEngine;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		public static string MainTranslation;
	}

	public class LanguageSource : MonoBehaviour
	{
	}
}
