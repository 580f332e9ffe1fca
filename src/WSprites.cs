/*
 * Serializable grouping of WSItem arrays per rarity tier, plus Money entries.
 */
using System;

[Serializable]
public class WSprites  {

        public WSItem[] CommonItem;
        public WSItem[] RareItem;
        public WSItem[] MythicalItem;
        public WSItem[] LegendaryItem;
        public WSItem[] ImmortalItem;
        public Money[] Money;

}
