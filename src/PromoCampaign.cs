using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Serializable so Unity can show and save campaigns in the inspector; public fields are what gets
/// serialized.
/// </summary>
[System.Serializable]

public class PromoCampaign
{
    
        #region ENUM_EDITOR
        public enum Regions              /// Enum acts as a dropdown item in the editor.
        {
            USA, UK, IND, AUS, ETC
        }

        public enum RegionCondition
        {
            ALL, OnlyThese, AllButThese
        }

        public enum StoreLink         ///Enum determines the redirection in the game for promotions.
        {
            STORE_MAIN, STORE_CARDPACK, STORE_CARDS, STORE_INVENTORY, STORE_GOLD
        }

        public enum StoreElement         ///String store in game for each store item to determine the source of the item for the promotions.
        {
            NONE,

            CARDPACK_BRONZE,
            CARDPACK_SILVER,
            CARDPACK_GOLD,
            CARDPACK_PLATINUM,
            CARDPACK_LEGENDARY,

            GOLD_BOX,
            GOLD_BAG,
            GOLD_KIT,
            GOLD_POT,
            GOLD_STADIUM,
            GOLD_PLANET,
        }

        public enum OfferType                ///Enum for Offer types Row in offers table in the editor.
        {
            GOLD, INVENTORY, CARDPACK
        }
    #endregion

    #region PUBLIC
        /// <summary>
        /// Editor defaults. The start and end times are placeholder text in a "dd/mm/yy,hh:mm:ss"
        /// shape and are not valid dates, so code parsing them must handle that.
        /// </summary>
        public PromoCampaign()  ///To Setdown the default values in the Editor for Promotions.
        {

            FlagForRemoval = false;
            m_isenabled = false;
            m_header = "Header";
            m_description = "Description";

            m_discount = 0;
            m_availableItems = 0;
            m_remainingItems = 0;
            m_startTime = "00/00/00,00:00:00";
            m_endTime = "00/00/00,00:00:00";
            m_buttonActionForStore = StoreLink.STORE_MAIN;
            m_WhichStoreElement = StoreElement.NONE;
            m_buttonActionForWeb = string.Empty;
            m_buttonText = "OK";

            m_imageURLs = new List<string>();
            // Starts with one empty entry so the editor shows one image slot; readers of
            // m_imageURLs should expect an empty string, not an empty list.
            m_imageURLs.Add(string.Empty);

            m_mainMenuStoreStickerText = "Promo Offer";
            m_inStoreStickerHeaderText = "OFFER";
            m_inStoreSticketDescriptionText = "0% OFF!";
            m_minSpending = 0;
            m_maxSpending = 0;

            m_conditionRegion = RegionCondition.ALL;
            m_regions = new List<Regions>();
            // A new campaign lists AUS but uses RegionCondition.ALL, so the list has no effect
            // until the condition changes.
            m_regions.Add(Regions.AUS);
            m_featuredItem = false;

            m_WhichOfferType = OfferType.GOLD;
        }
    /// <summary>
    /// Copies each field from camp and always resets FlagForRemoval to false. Foldout is not copied
    /// and starts false.
    /// </summary>
    public PromoCampaign(PromoCampaign camp)   ///To Setdown the default values in the backup campaigns similar to the above one.
    {
        FlagForRemoval = false;
                m_isenabled = camp.m_isenabled;
                m_header = camp.m_header;
                m_description = camp.m_description;

                m_discount = camp.m_discount;
                m_availableItems = camp.m_availableItems;
                m_remainingItems = camp.m_remainingItems;
                m_startTime = camp.m_startTime;
                m_endTime = camp.m_endTime;
                m_buttonActionForStore = camp.m_buttonActionForStore;
                m_WhichStoreElement = camp.m_WhichStoreElement;
                m_buttonActionForWeb = camp.m_buttonActionForWeb;
                m_buttonText = camp.m_buttonText;

                m_imageURLs = new List<string>();
                // This copies camp's entries into a list of its own, so editing the copy does not
                // change camp.
                m_imageURLs = camp.m_imageURLs == null ? null : new List<string>(camp.m_imageURLs);

                m_mainMenuStoreStickerText = camp.m_mainMenuStoreStickerText;
                m_inStoreStickerHeaderText = camp.m_inStoreStickerHeaderText;
                m_inStoreSticketDescriptionText = camp.m_inStoreSticketDescriptionText;
                m_minSpending = camp.m_minSpending;
                m_maxSpending = camp.m_maxSpending;

                m_conditionRegion = camp.m_conditionRegion;
                m_regions = new List<Regions>();
                // As with the image list, the regions list is copied, not shared with camp.
                m_regions = camp.m_regions == null ? null : new List<Regions>(camp.m_regions);
                m_featuredItem = camp.m_featuredItem;

                m_WhichOfferType = camp.m_WhichOfferType;
    }
    #endregion

    #region PUBLIC_PROPERTIES
        /// <summary>
        /// Not a public field, so Unity does not serialize it; it is only kept while the object is
        /// in memory.
        /// </summary>
        public bool FlagForRemoval
        {
            get;
            set;
        }

        /// <summary>
        /// Editor expand or collapse state. It is an auto property, so it is not serialized.
        /// </summary>
        public bool Foldout
        {
            get;
            set;
        }
    #endregion

    #region PUBLIC_FIELDS
        public bool m_isenabled;
        public string m_header;
        public string m_description;
        /// <summary>
        /// Not tied to m_inStoreSticketDescriptionText; that sticker text has to be kept in step
        /// with this by hand.
        /// </summary>
        public float m_discount;
        public int m_availableItems;
        /// <summary>
        /// Both item counts start at 0, and the copy constructor carries them over as they are.
        /// </summary>
        public int m_remainingItems;
        public string m_startTime;
        public string m_endTime;
        public StoreLink m_buttonActionForStore;
        public StoreElement m_WhichStoreElement;
        public string m_buttonActionForWeb;
        public string m_buttonText;
        public string m_mainMenuStoreStickerText;
        public string m_inStoreStickerHeaderText;
        public string m_inStoreSticketDescriptionText;
        public List<string> m_imageURLs;
        public float m_minSpending;
        public float m_maxSpending;
        public RegionCondition m_conditionRegion;
        public List<Regions> m_regions;
        public bool m_featuredItem;
        public OfferType m_WhichOfferType;
        #endregion
}
