/*
 * Fades the shared Block_Base material's color toward the color of the current level's material,
 * advancing one level per BlockLevelUp message.
 */
using UnityEngine;

public class GamePlay_ThemeController : MonoBehaviour {
	public Material Block_Base;
	public Material[] Block_Lv;
	private int level = 0;
	private bool isActiveChange;
	// Use this for initialization
	void Start () {
		isActiveChange = false;
		// Start resets the base material to the first level's color each time the scene starts.
		Block_Base.color = Block_Lv[0].color;
	}
	
	void BlockLevelUp () {
		// Wraps after the last material: with 4 materials, the levels go 1, 2, 3, 0.
		level = (level + 1) % Block_Lv.Length;
		
		if ( level <= (Block_Lv.Length - 1) ) {
			isActiveChange = true;
		}
	}
	
	void FixedUpdate () {
		if ( isActiveChange ) {
			if ( Vector4.Distance(Block_Base.color, Block_Lv[level].color) < 0.01 ) {
				Block_Base.color = Block_Lv[level].color;
				isActiveChange = false;
			}
			else {
				// Each step covers a deltaTime fraction of the remaining gap, so the color eases
				// in, and the 0.01 snap above ends the fade.
				Block_Base.color = Vector4.Lerp(Block_Base.color, Block_Lv[level].color, 1 * Time.deltaTime);
			}
		}
	}
}
