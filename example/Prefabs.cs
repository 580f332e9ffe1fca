// The prefabs the game loads through Resources or that its scenes reference, built in code.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Prefabs
{
    public static void Register()
    {
        Engine.Prefab("ServerInfo", ServerInfo);
        for (int i = 0; i < 6; i++)
        {
            int index = i;
            Engine.Prefab("CaseItem" + i, () => CaseItem(index));
        }
    }

    static GameObject ServerInfo()
    {
        ServerInfo info = Ui<ServerInfo>("ServerInfo", null);
        GameObject go = info.gameObject;
        info.NameServer = Text("NameServer", go);
        info.playerNumber = Text("PlayerNumber", go);
        info.GameMode = Text("GameMode", go);
        info.GameMap = Text("GameMap", go);
        info.PasswordImage = Go("PasswordImage", go, false);
        info.TimeImageInfo = Ui<Image>("TimeImage", go);
        info.TimeDay = new TimeDay { Morning = Art<Sprite>("Morning"), Day = Art<Sprite>("Day"), Evening = Art<Sprite>("Evening"), Night = Art<Sprite>("Night") };
        FillAll();
        return go;
    }

    // A roulette cell: 0 common ... 4 immortal, 5 money.
    static GameObject CaseItem(int index)
    {
        WeaponCaseItem item = Ui<WeaponCaseItem>("CaseItem" + index, null);
        GameObject go = item.gameObject;
        go.AddComponent<Image>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
        go.tag = index == 3 ? "Red" : index == 4 ? "Yellow" : "Untagged";
        item.wsMoney = new Money();
        item.wsItem = new WSItem();
        FillAll();
        return go;
    }
}
