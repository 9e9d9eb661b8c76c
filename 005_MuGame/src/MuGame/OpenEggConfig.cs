/*
 * Data shapes for opening eggs. OpenEggConfig holds serializable price and reward strings for the
 * normal, super and evolve eggs, with default values. OpenEggData groups reward pack lists and
 * per-egg OpenEggInfo, which pairs egg items with rate values.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace MuGame
{
    [System.Serializable]
    public class OpenEggConfig
    {
        /// <summary>
        /// Each string is a comma-separated list of underscore-separated numbers, parsed elsewhere.
        /// </summary>
        public string normalEggPrice = "20_2000,21_10";
        public string normalEggItems = "20_100_25,101_1_25,102_1_25,103_1_25";

        public string superEggPrice = "20_2000,21_10";
        public string superEggItems = "21_10_25,101_1_25,102_1_25,103_1_25";

        public string evolveEggPrice = "20_2000,21_10";
        public string evolveEggItems = "21_10_25,101_1_25,102_1_25,103_1_25";
    }

    public class OpenEggData
    {
        public List<EggRewardPack> m_eggRewardPacks;

        public List<EggRewardPack> m_roleEggRewardPacks;

		public List<EggRewardPack> m_evolveEggRewardPacks;

        public OpenEggInfo mRole;

        public OpenEggInfo mPet;

        public OpenEggInfo mEvolveInfo;
    }

    [Serializable]
    public class OpenEggInfo
    {
        public int configNormalId;
        public int configSuperId;

        public Item[] EggItems;

        /// <summary>
        /// EggRate is read alongside EggItems as a separate array.
        /// </summary>
        public int[] EggRate;
	}
}
