/*
 * Blinks a tk2d sprite between a 60%-alpha white and opaque white, driven by a frame counter,
 * while inflash is set. StopFlash leaves it at the dimmer color.
 */
using UnityEngine;

public class FlashControl : MonoBehaviour {
	public tk2dSprite sprite;

	public bool inflash;
	/// <summary>
	/// 改变参数
	/// 创建颜色参数
	/// </summary>
	public Color darkColor;
	public Color lightColor;
	private int i=5;
	/// <summary>
	/// 减小这里的数值可以使精灵闪烁得更快
	/// </summary>
	public int FlashSpeed = 10;
	/// <summary>
	/// 初始化颜色
	/// </summary>
	void Start () {
		darkColor = new Color (1f, 1f, 1f, 0.6f);
		lightColor = Color.white;
		StopFlash ();//颜色的执行函数
	}
	

	
	void Update () {
		///闪烁时在两种颜色之间切换
		if (inflash) {
			if(i==0){
				sprite.color=darkColor;
			}else if(i==(FlashSpeed / 2)){
				sprite.color=lightColor;
			}
			i++;
			// The counter cycles from 0 to FlashSpeed-1. With 10, the sprite dims at frame 0,
			// brightens at frame 5 and repeats every 10 frames. FlashSpeed must be non-zero.
			i=i%FlashSpeed;
		}
	}
	public  void StartFlash ()
	{
		inflash = true;
		i = 0;
	}
	/// <summary>
	/// 让精灵停止闪烁
	/// </summary>
	public void StopFlash ()
	{
		inflash = false;
		i = 0;
		sprite.color = darkColor;
	}
}
