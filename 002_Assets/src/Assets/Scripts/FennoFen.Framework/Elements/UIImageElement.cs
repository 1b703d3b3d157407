/*
 * Builds a UI Image element: it chooses or creates the root, finds its Image, assigns the sprite
 * and caches the colliders and transform. Its size is kept in _width and _height. That size is
 * written to the image's RectTransform sizeDelta both when a sprite is set and when width or
 * height changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIImageElement : Element
{
	#region Class members
	protected Image _image;
	#endregion

	#region Class constructor
	public UIImageElement(ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE, string id = "Element",
		float x = 0, float y = 0, float z = 0, 
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : 
	base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_buildAsset(id, asset, sprite);
	}
	protected override void _buildAsset(string id = "", ASSET asset = ASSET.NONE)
	{
	}
	protected void _buildAsset(string id = "", ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE)
	{
		if(asset == ASSET.NONE && sprite != SPRITE.NONE){ //If the Sprite is specified but the Asset is not, choose the basic sprite by default
			// Example: ASSET.NONE with a given sprite loads ASSET.BasicImage. If the sprite is
			// also NONE, a bare GameObject is made instead.
			asset = ASSET.BasicImage;
		}
		if(asset != ASSET.NONE){
			_root = SoltaRa.instance.assets.getAsset(asset);
		}else //Create an empty gameObject
			_root = new GameObject(id != string.Empty ? id : "EmptyObject");

		_image = _root.GetComponent<Image>();
		setImage(sprite, false);

		_colliders = _root.GetComponentsInChildren<Collider>();
		_rootTransform = _root.transform;
	}
	#endregion

	#region Public methods
	public override void dispose()
	{
		base.dispose();
		_image = null;
	}
	#endregion

	#region Get & Set Methods
	public Element setImage(SPRITE sprite, bool takeName = false)
	{
		_width = 0;
		_height = 0;
		if(sprite != SPRITE.NONE)
		{
			_image.sprite = SoltaRa.instance.assets.getSprite(sprite);
			// Sprite bounds are in the sprite's local units, which are pixels divided by pixels
			// per unit. For example, a 200x100 pixel sprite at 100 pixels per unit gives a 2x1
			// sizeDelta.
			_image.rectTransform.sizeDelta = new Vector2(_image.sprite.bounds.size.x, _image.sprite.bounds.size.y);
			_width = _image.sprite.bounds.size.x;
			_height = _image.sprite.bounds.size.y;
		}
		return this;
	}
	#endregion

	#region Protected/Private methods
	protected override void _applyColor ()
	{
		if(_image != null){
			_image.color = _multipliedColor;
		}
	}
	public override float width { 
		get {
			return _width;
		}
		set {
			_width = value;
			if(_image != null){
				// Both stored sizes are written together: with height 1, setting width 5 gives a
				// sizeDelta of (5, 1).
				_image.rectTransform.sizeDelta = new Vector2(_width, _height);
			}
		}
	}
	public override float height {
		get {
			return _height;
		}
		set {
			_height = value;
			if(_image != null){
				_image.rectTransform.sizeDelta = new Vector2(_width, _height);
			}
		}
	}
	#endregion
}
