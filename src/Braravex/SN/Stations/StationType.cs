/*
 * Defines a fixed set of station descriptors, each pairing an index, a localization key for its
 * display name, a minigame id, map coordinates and a marker type. The constructor is private, so
 * the static fields are the only instances and they can be compared by reference. ALL lists the
 * eight real stations in index order and leaves out TEMPLATE.
 */
using System;
using UnityEngine;
using DialogueSystem;
using Braravex.Unity.Engine.Localization;
using Braravex.SN.Map;

namespace Braravex.SN.Stations
{
    public sealed class StationType
    {
        /// <summary>
        /// Placeholder station with index -1 and zero coordinates; it is not part of ALL.
        /// </summary>
        public static readonly StationType TEMPLATE = new StationType(-1, LocalizationKey.STN_NAME_TEMPLATE_1, "TemplateMinigame", 0f, 0F, MarkerType.PFALZ);
        /// <summary>
        /// The arguments after the minigame id are longitude, then latitude. The localization key
        /// and minigame id numbering does not follow Index: STATION_2 uses STN_NAME_3.
        /// </summary>
        public static readonly StationType STATION_1 = new StationType(1, LocalizationKey.STN_NAME_1, "Minigame_1_Pfalz", 7.592793f, 47.5568f, MarkerType.PFALZ);
        public static readonly StationType STATION_2 = new StationType(2, LocalizationKey.STN_NAME_3, "Minigame_3_FaehreAnlegestation", 7.594486f, 47.558277f, MarkerType.NEW_HOME_COUNTRY);
        public static readonly StationType STATION_3 = new StationType(3, LocalizationKey.STN_NAME_4, "Minigame_4_Rhein", 7.597386f, 47.557213f, MarkerType.RIVER_DISCUSSION);
        public static readonly StationType STATION_4 = new StationType(4, LocalizationKey.STN_NAME_5, "Minigame_5_Bienenhotel", 7.602935f, 47.55704f, MarkerType.WILD_BEES);
        public static readonly StationType STATION_5 = new StationType(5, LocalizationKey.STN_NAME_7, "Minigame_7_Landhof", 7.602876f, 47.561684f, MarkerType.STRANGE_PLACES);
        public static readonly StationType STATION_6 = new StationType(6, LocalizationKey.STN_NAME_8, "Minigame_8_Erlenmattpark", 7.600286f, 47.570168f, MarkerType.ERLENMATT);
        public static readonly StationType STATION_7 = new StationType(7, LocalizationKey.STN_NAME_9, "Minigame_9_Wiese", 7.6037f, 47.5748f, MarkerType.NEOPHYTES);
        public static readonly StationType STATION_8 = new StationType(8, LocalizationKey.STN_NAME_10, "Minigame_10_TierparkLangeErlen", 7.605845f, 47.57413f, MarkerType.BIODIVERSITY);

        /// <summary>
        /// Static initializers run in textual order, so ALL must stay below the station fields it
        /// reads; moved above them, it would hold nulls.
        /// </summary>
        public static readonly StationType[] ALL = 
            new StationType[] { STATION_1, STATION_2, STATION_3, STATION_4, STATION_5, STATION_6, STATION_7, STATION_8 };

        private readonly int index;
        private readonly LocalizationKey keyName;
        private readonly string minigameId;
        private readonly float longitude;
        private readonly float latitude;
        private readonly MarkerType markerType;

        public int Index
        {
            get
            {
                return index;
            }
        }

        /// <summary>
        /// Looked up through the localization key on every read rather than stored.
        /// </summary>
        public string Name
        {
            get
            {
                return keyName.GetTranslation();
            }
        }

        public string MinigameId
        {
            get
            {
                return minigameId;
            }
        }

        public float Longitude
        {
            get
            {
                return longitude;
            }
        }

        public float Latitude
        {
            get
            {
                return latitude;
            }
        }

        public MarkerType MarkerType
        {
            get
            {
                return markerType;
            }
        }

        /// <summary>
        /// Stores the values unchanged, with no check on the index or the coordinates.
        /// </summary>
        private StationType(int index, LocalizationKey keyName, string minigameId, float longitude, float latitude, MarkerType markerType)
        {
            this.index = index;
            this.keyName = keyName;
            this.minigameId = minigameId;
            this.longitude = longitude;
            this.latitude = latitude;
            this.markerType = markerType;
            LinearDialogueFactory dialogueFactory = new LinearDialogueFactory();
        }
    }
}
