/*
 * Provides button handlers for social links. They open a VK share page with a fixed link, title
 * and description, open a VK page and an Instagram page, and call a static show method on an
 * Android Java class.
 */
using UnityEngine;
using System;
public class VK : MonoBehaviour {



    public void Vkshare()
    {
        string app = "https://play.google.com/store/apps/developer?id=ExampleStudio";//Ссылка на игру
        string name = "Sandbox Experimental";//Имя игры
        string ps = "Привет я играю в эту игру! Присоединяйся!(Multyplayer) ";//Описание игры 
        // The three values are joined into the query string exactly as written.
        Application.OpenURL("http://m.vk.com/share.php?url=" + app + "&title=" + name + "&description=" + ps);
    }
    public void OpenURL()
    {
        Application.OpenURL("http://vk.com/example_game");
    }
    public void OpenDeveloperAccountGames()
    {
        // Any exception from the Java bridge call is logged as a warning and not rethrown, so the
        // button handler returns normally.
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.pmads.BaseActivity");
            jc.CallStatic("show");
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }
    public void OpenDeveloperInstagram()
    {
        Application.OpenURL("https://www.instagram.com/example_developer/");
    }
}
