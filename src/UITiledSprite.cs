/*
 * Reuses the sliced-sprite behaviour but always reports the tiled sprite type.
 */
using UnityEngine;

// This script makes it possible to tile a sprite.
[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	public override UISprite.Type type { get { return Type.Tiled; } }
}
