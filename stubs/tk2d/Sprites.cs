// Stand-in for 2D Toolkit: sprites (the name of the sprite shown, colour with alpha, scale, sorting order, sliced size).
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	// There are no sprite collections here, so a sprite is known by the name it was set to.
	tk2dSpriteDefinition currentSprite = new tk2dSpriteDefinition { name = "" };
	Color spriteColor = Color.white;
	Vector3 spriteScale = Vector3.one;
	int sortingOrder;

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return currentSprite; }
	}

	public bool SetSprite(string spriteName)
	{
		currentSprite = new tk2dSpriteDefinition { name = spriteName };
		return true;
	}

	public Color color
	{
		get { return spriteColor; }
		set { spriteColor = value; }
	}

	public Vector3 scale
	{
		get { return spriteScale; }
		set { spriteScale = value; }
	}

	public int SortingOrder
	{
		get { return sortingOrder; }
		set { sortingOrder = value; }
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	Vector2 spriteDimensions = new Vector2(50f, 50f);

	// Width and height in pixels of the stretched middle.
	public Vector2 dimensions
	{
		get { return spriteDimensions; }
		set { spriteDimensions = value; }
	}
}
