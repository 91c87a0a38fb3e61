/*
 * Creates one Minigame for each known prefab name and stores it under that name, so GetMinigame
 * returns the same shared instance on every call with a given id.
 */
using Braravex;

namespace Braravex.SN.Stations.Minigames
{
    public class MinigameLibrary
    {
        private UIDMap<Minigame> minigames;

        public MinigameLibrary()
        {
            this.minigames = new UIDMap<Minigame>();
            this.Add("TemplateMinigame");
            this.Add("MinigameEmpty");
            this.Add("Minigame_1_Pfalz");
            this.Add("Minigame_2_Miniermotten");
            this.Add("Minigame_3_FaehreAnlegestation");
            this.Add("Minigame_4_Rhein");
            this.Add("Minigame_5_Bienenhotel");
            this.Add("Minigame_6_BeeVision");
            this.Add("Minigame_7_Landhof");
            this.Add("Minigame_8_Erlenmattpark");
            this.Add("Minigame_9_Wiese");
            this.Add("Minigame_10_TierparkLangeErlen");
        }

        /// <summary>
        /// The id is the prefab name passed to Add, such as Minigame_1_Pfalz.
        /// </summary>
        public Minigame GetMinigame(string id)
        {
            return this.minigames.GetByUID(id);
        }

        private void Add(string prefabName)
        {
            this.minigames.TryAdd(prefabName, new Minigame(prefabName), false);
        }
    }
}
