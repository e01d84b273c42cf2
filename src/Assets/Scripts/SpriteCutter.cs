/*
 * Makes a sprite showing only part of another sprite's texture region.
 */
using UnityEngine;

public class SpriteCutter{
	public static Sprite Cut (Sprite input, float w, float h, Vector2 pivot){
		Texture2D texture = input.texture;
		Rect newSpriteDimensions = input.textureRect;
		// Only width and height shrink while x and y stay, so the bottom-left part is kept. A
		// 200x100 region with w 1 and h 0.5 becomes 200x50.
		newSpriteDimensions.width *= w;
		newSpriteDimensions.height *= h;

		return Sprite.Create(texture, newSpriteDimensions, pivot);
	}
}
