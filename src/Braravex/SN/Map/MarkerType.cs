/*
 * A fixed set of marker kinds, each with the icon textures it loads through Resources, a scale and
 * a zoom range. The static instances are built, and their textures loaded, when the class is first
 * used. A type's completed icon is found under its own name plus _check, and TextureComplete falls
 * back to the plain icon when that texture is missing.
 */
using UnityEngine;

namespace Braravex.SN.Map
{
	public class MarkerType
	{
		const string PATH_TEXTURES = "Images/Sprites/Map/";
		const float DEFAULT_SCALE = 0.25f;
		/// <summary>
		/// Default zoom levels between which a marker of this type is visible; AddMarker copies
		/// them into each marker's range.
		/// </summary>
		const int DEFAULT_MIN_RANGE = 12;
		const int DEFAULT_MAX_RANGE = 18;
		const string TEXTURE_PATH_COMPLETE_APPENDIX = "_check";

		public static readonly MarkerType RESTROOM = new MarkerType ("Icon_Restroom");
		public static readonly MarkerType FERRY = new MarkerType ("Icon_Ferry");
		public static readonly MarkerType MUSEUM = new MarkerType ("Icon_Museum");
		public static readonly MarkerType PARK = new MarkerType ("Icon_Park");
		public static readonly MarkerType BUVETTE = new MarkerType ("Icon_Buvette");
		public static readonly MarkerType CHURCH = new MarkerType ("Icon_Church");
		public static readonly MarkerType PLACE = new MarkerType ("Icon_Place");
		public static readonly MarkerType RESTAURANT = new MarkerType ("Icon_Restaurant");
		public static readonly MarkerType SIGHT = new MarkerType ("Icon_Sight");
		public static readonly MarkerType TRAINSTATION = new MarkerType ("Icon_Trainstation");
		public static readonly MarkerType PATH = new MarkerType ("Icon_Path_White", 0.2f);

		public static readonly MarkerType PFALZ = new MarkerType ("Stations/Icon_Pfalz", 0.2f);
		public static readonly MarkerType STRANGE_PLACES = new MarkerType ("Stations/Icon_Landhof2", 0.2f);
		public static readonly MarkerType BIODIVERSITY = new MarkerType ("Stations/Icon_TierparkLangeErlen", 0.2f);
		public static readonly MarkerType WILD_BEES = new MarkerType ("Stations/Icon_Bienenhotel", 0.2f);
		public static readonly MarkerType NEOPHYTES = new MarkerType ("Stations/Icon_Wiese", 0.2f);
		public static readonly MarkerType ERLENMATT = new MarkerType ("Stations/Icon_Erlenmattpark2", 0.2f);
		public static readonly MarkerType RIVER_DISCUSSION = new MarkerType ("Stations/Icon_RheinNEU", 0.2f);
		public static readonly MarkerType NEW_HOME_COUNTRY = new MarkerType ("Stations/Icon_Anlegestation", 0.2f);

		readonly Texture2D textureIncomplete;
		readonly Texture2D textureComplete;
		readonly float scale;
		readonly int minRange;
		readonly int maxRange;

		/// <summary>
		/// Resources.Load returns null when no texture exists at the path, so a type without a
		/// _check variant leaves textureComplete null.
		/// </summary>
		MarkerType (string textureNameIncomplete, float scale = DEFAULT_SCALE, int minRange = DEFAULT_MIN_RANGE, int maxRange = DEFAULT_MAX_RANGE)
		{
			textureIncomplete = Resources.Load<Texture2D> (PATH_TEXTURES + textureNameIncomplete);
			textureComplete = Resources.Load<Texture2D> (PATH_TEXTURES + textureNameIncomplete + TEXTURE_PATH_COMPLETE_APPENDIX);
			this.scale = scale;
			this.minRange = minRange;
			this.maxRange = maxRange;
		}

		public Texture2D TextureIncomplete {
			get {
				return textureIncomplete;
			}
		}

		/// <summary>
		/// Falls back to the incomplete texture so callers never get null just because no completed
		/// variant exists.
		/// </summary>
		public Texture2D TextureComplete {
			get {
				if (textureComplete == null) {
					return TextureIncomplete;
				}
				return textureComplete;
			}
		}

		public float Scale {
			get {
				return scale;
			}
		}

		public int MinRange {
			get {
				return minRange;
			}
		}

		public int MaxRange {
			get {
				return maxRange;
			}
		}

		public enum SolvedType
		{
			NOT_COMPLETED = 0, 
			COMPLETED = 1
		}
	}
}
