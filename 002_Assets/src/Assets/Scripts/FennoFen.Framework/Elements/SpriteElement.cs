/*
 * Builds a sprite-based element. The constructor hands the asset to the base Element, then the
 * three-argument _buildAsset chooses or creates the root GameObject, finds its SpriteRenderer,
 * assigns the sprite and caches the colliders and transform. setSprite records the sprite's
 * rendered size into _width and _height. The sorting layer, depth and color overrides pass their
 * values to the SpriteRenderer when one was found.
 */
using UnityEngine;

public class SpriteElement : Element
{
	#region Class members
	protected SpriteRenderer _spriteRenderer;
	#endregion

	#region Class constructor
	public SpriteElement(ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE, string id = "Element",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : 
	base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_buildAsset(id, asset, sprite);
	}
	/// <summary>
	/// Left empty because building needs the sprite, so the three-argument overload below does the
	/// work.
	/// </summary>
	protected override void _buildAsset(string id = "", ASSET asset = ASSET.NONE)
	{
	}
	protected void _buildAsset(string id = "", ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE)
	{
		// Example: ASSET.NONE with a given sprite loads ASSET.BasicSprite, while ASSET.NONE with
		// SPRITE.NONE falls through to a bare GameObject.
		if(asset == ASSET.NONE && sprite != SPRITE.NONE){ //If the Sprite is specified but the Asset is not, choose the basic sprite by default
			asset = ASSET.BasicSprite;
		}
		if(asset != ASSET.NONE)
			_root = SoltaRa.instance.assets.getAsset(asset);
		else //Create an empty gameObject
			_root = new GameObject();
		
		_root.name = id != string.Empty ? id : "EmptyObject";

		// Null when the root has no SpriteRenderer. The setters check for that, but setSprite with
		// a sprite other than NONE does not.
		_spriteRenderer = _root.GetComponent<SpriteRenderer>();
		setSprite(sprite, false);

		_colliders = _root.GetComponentsInChildren<Collider>();
		_rootTransform = _root.transform;
	}
	#endregion

	#region Public methods
	public override void dispose()
	{
		base.dispose();
		_spriteRenderer = null;
	}
	public bool isVisible { 
		get { 
			return _spriteRenderer.isVisible; 
		} 
	}
	public override string setSortingLayer(string pLayer)
	{
		if(_spriteRenderer != null){
			_spriteRenderer.sortingLayerName = pLayer;
			_sortingLayer = pLayer;
		}
		return pLayer;
	}
	public override int getRenderDepth()
	{
		if(_spriteRenderer == null)
			return 0;
		return _spriteRenderer.sortingOrder;
	}
	public override int setRenderDepth(int pDepth)
	{
		if(_spriteRenderer != null){
			_spriteRenderer.sortingOrder = pDepth;
		}
		return pDepth;
	}
	#endregion

	#region Get & Set Methods
	public SpriteRenderer spriteRenderer {
		get { 
			return _spriteRenderer; 
		}
	}
	public Element setSprite(SPRITE sprite, bool takeName = false)
	{
		// Width and height are reset to zero first, so SPRITE.NONE leaves a 0x0 size while the
		// renderer keeps whatever sprite it already had.
		_width = 0;
		_height = 0;
		if(sprite != SPRITE.NONE)
		{
			_spriteRenderer.sprite = SoltaRa.instance.assets.getSprite(sprite);
			// Renderer bounds are a world-space box, so the recorded size includes the root's
			// current scale and rotation.
			_width = _spriteRenderer.bounds.size.x;
			_height = _spriteRenderer.bounds.size.y;
		}
		return this;
	}
	public Material spriteMaterial {
		get { 
			return _spriteRenderer.material; 
		}
		set{
			_spriteRenderer.material = value;
		}
	}
	#endregion

	#region Protected/Private methods
	protected override void _applyColor ()
	{
		if(_spriteRenderer != null){
			_spriteRenderer.color = _multipliedColor;
		}
	}
	#endregion
}
