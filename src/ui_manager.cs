/*
 * Static access to UI objects by slash-separated paths, such as game/gameOver, under the object
 * this component runs on. Each helper walks the path one name at a time with Transform.Find, then
 * activates, messages, tests or returns the object it reaches. Awake must run before any call,
 * because it sets box_ui.
 */
using UnityEngine;
public class ui_manager : MonoBehaviour {
    public static ui_manager instance;

    public static Transform box_ui;

    void Awake()
    {
        instance = GetComponent<ui_manager>();

        box_ui = transform;

    }

    public static void open( string path)
    {
        control(path, true);
    }
    public static void close(string path)
    {
        control(path, false);
    }
    public static void control(string path, bool bl_active)
    {
        string[] str = path.Split('/');
        Transform trans = box_ui;
        for (int i = 0; i < str.Length; i++)
        {
            // Find returns null for a missing name, so a wrong segment throws on the next step or
            // on .gameObject.
            trans = trans.Find(str[i]);
        }
        trans.gameObject.SetActive(bl_active);
    }
    public static void control_sendMessage(string path, string func)
    {
        string[] str = path.Split('/');
        Transform trans = box_ui;
        for (int i = 0; i < str.Length; i++)
        {
            trans = trans.Find(str[i]);
        }
        // SendMessage reaches the components on this object only; control_Broadcast below also
        // reaches its children.
        trans.gameObject.SendMessage(func);
    }

    public static void control_Broadcast(string path, string func)
    {
        string[] str = path.Split('/');
        Transform trans = box_ui;
        for (int i = 0; i < str.Length; i++)
        {
            trans = trans.Find(str[i]);
        }
        trans.gameObject.BroadcastMessage(func);
    }

    public static bool isOpen(string path)
    {
        string[] str = path.Split('/');
        Transform trans = box_ui;
        for (int i = 0; i < str.Length; i++)
        {
            trans = trans.Find(str[i]);
        }
        // Uses activeInHierarchy, so a panel under an inactive parent counts as closed even when
        // it is active itself.
        return trans.gameObject.activeInHierarchy;
    }

    public static GameObject getGbj(string path)
    {
        string[] str = path.Split('/');
        Transform trans = box_ui;
        for (int i = 0; i < str.Length; i++)
        {
            trans = trans.Find(str[i]);
        }
        return trans.gameObject;
    }
}
