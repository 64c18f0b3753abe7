/*
 * Holds the menu state in a static field, so it keeps its value for as long as the application
 * runs, across scene loads; it starts at MainMenu.
 */
using UnityEngine;

public class MenuStateSaver : MonoBehaviour
{
    public static MenuStates savedMenuState = MenuStates.MainMenu;
}
