/*
 * Base class for menu screens: holds the ID and active flag that subclasses set, and virtual show,
 * hide and debug hooks with empty bodies.
 */
using UnityEngine;

public class Menu : MonoBehaviour 
{
	protected string 	ID ;
	protected bool		isActive ;
	
	bool			_hidden = false ;
	/// <summary>
	/// Setting hidden calls HideMenu or ShowMenu every time, even when the value does not change.
	/// </summary>
	public bool 	hidden
	{
		get { return _hidden ; }
		set 
		{ 
			this._hidden = value ;
			if(value)
			{
				HideMenu();
			}
			else
			{
				ShowMenu();
			}
		}
	}
	
	Vector2 	_menuPosition ;
	public Vector2 MenuPosition
	{
		get { return _menuPosition ;}
		set { _menuPosition = value; }
	}
	
	protected string PressedExtention = "Pressed.png";
	protected string UnpressedExtention = "Unpressed.png";
	
	protected virtual void InitializeMenu()
	{
	}
	
	public virtual void HideMenu()
	{
	}
	
	
	public virtual void ShowMenu()
	{
	}
	
	public virtual void DrawDebugGUI()
	{
	}
}
