/*
 * Empty subclass of UIBase; UIMgr stores and drives these panels.
 */
using UnityEngine;

public class GameUIBase : UIBase
{
	
}
