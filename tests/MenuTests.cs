using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuStartGrantsDefaultsAndFillsTheShop()
    {
        Play.Start("Menu");
        Play.Frames();

        MainMenu menu = Play.Find<MainMenu>();
        Shops shops = Play.Find<Shops>();
        Assert.Equal(1, ObscuredPrefs.GetInt("Player1"));
        Assert.Equal(1, ObscuredPrefs.GetInt("AK-47_Skin1"));
        Assert.Equal("20000", shops.m_priceCar.text);
        Assert.Equal("Car1", shops.m_NameCar.text);
        Assert.Equal(1, SavesAllFunctions.TimeDay);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(menu.MenuPanels.RegionPanel.activeSelf);
        Assert.False(menu.MenuPanels.MainButtonPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
