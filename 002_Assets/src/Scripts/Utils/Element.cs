/*
 * Element wraps a GameObject in a tree of nodes whose position, rotation, scale, offsets and color
 * are kept as plain fields and pushed to the Transform by render. Setters mark the node dirty, and
 * render writes the transform when this flag or the position's own flag is set, then multiplies
 * its color by the parent's, applies it through an overridable hook and recurses into children.
 * update walks children backwards, disposing those flagged doDelete. Subclasses customise
 * building, coloring and teardown through the virtual _buildAsset, _applyColor, _postRender and
 * _destroyRoot hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Element
{
	protected WMPoint _pos;
	protected WMPoint _velocity;

	protected GameObject _root;
	protected Transform _rootTransform;
	protected Collider[] _colliders;

	protected List<Element> _children;
	protected Element _parent;

	protected Color		_color;
	protected Color		_multipliedColor;

	private float _scaleX;
	private float _scaleY;
	private float _scaleZ;
	
	private float _rotationX;
	private float _rotationY;
	private float _rotationZ;

	private float _alpha;
	private float _r;
	private float _g;
	private float _b;

	private float _offsetX;
	private float _offsetY;
	private float _offsetZ;

	/// <summary>
	/// Extra per-axis factors multiplied into scaleX and scaleY in render, 1 by default and set
	/// through setOverrideScale.
	/// </summary>
	protected float _overrideScaleX;
	protected float _overrideScaleY;
	protected float _overrideScaleZ;

	protected float _width;
	protected float _height;

	private 	bool		_visible;
	protected 	bool		_dirty;

	protected bool _doDelete;

	protected int _depth;
	protected string _sortingLayer;

	public Element(ASSET asset=ASSET.NONE, string id="Element", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1, float scaleX=0, float scaleY=0, float scaleZ=0)
	{
		_pos = new WMPoint (0,0,0);
		_velocity = new WMPoint (0,0,0);

		_children = new List<Element>();
		_root = null;

		_doDelete = false;
		_visible = _dirty = true;
		_depth = 0;

		_sortingLayer = "Default";

		_pos.x = x;
		_pos.y = y;
		_pos.z = z;
		
		_rotationX = rotX;
		_rotationY = rotY;
		_rotationZ = rotZ;

		_overrideScaleX = _overrideScaleY = _overrideScaleZ = 1;
		
		_scaleX = _scaleY = _scaleZ = scale;

		_offsetX = _offsetY = _offsetZ = 0;
		
		_parent = null;

		_color = new Color(1,1,1,1);
		_multipliedColor = new Color(1,1,1,1);
		_r = _g = _b = _alpha = 1;

		// A nonzero per-axis scale replaces the uniform one: scale 2 with scaleX 3 gives 3, 2, 2.
		if(scaleX != 0) _scaleX = scaleX;
		if(scaleY != 0) _scaleY = scaleY;
		if(scaleZ != 0) _scaleZ = scaleZ;

		// These hooks run before _buildAsset, so _root is still null at this point.
		_addEventListeners();

		_buildAsset(id, asset);	
	}
	
	virtual protected void _buildAsset(String id="", ASSET asset=ASSET.NONE) {
		// Colliders are collected once here, so children attached later are not in _colliders.
		if(asset != ASSET.NONE) {
			_root = SoltaRa.instance.assets.getAsset(asset);
		}
		else {
			_root = new GameObject();
		}
		
		_root.name = (id != String.Empty ? id : "EmptyObject");

		_colliders = _root.GetComponentsInChildren<Collider>();
		_rootTransform = _root.transform;
	}

	/// <summary>
	/// Children are disposed first, then the root is deactivated through _destroyRoot; afterwards
	/// pos and the child list are null, so the element cannot be used again.
	/// </summary>
	virtual public void dispose()
	{	
		_removeEventListeners();
		
		_pos = null;
		_velocity = null;
		
		foreach(Element element in _children) {
			element.dispose();
		}
		_children = null;
		_parent = null;

		_rootTransform = null;
		_colliders = null;

		_destroyRoot();		
	}

	public GameObject root
	{
		get
		{ return _root; }
	}

	public Transform rootTransform
	{
		get
		{ return _rootTransform; }
	}

	public WMPoint pos
	{
		get
		{ return _pos; } 
		set {
			_pos = value;
		}
	}

	public bool doDelete {
		get { return _doDelete; }
		set { _doDelete = value; }
	}

	public float x { 
		get { return _pos.x; }
		set { _pos.x = value; }
	}

	public float y { 
		get { return _pos.y; }
		set { _pos.y = value; }
	}
	
	public float z {
		get { return _pos.z; }
		set { _pos.z = value; }
	}

	public float scaleX { 
		get { return _scaleX; }
		set {
			_dirty = true;
			_scaleX = value;
		}
	}

	public float scaleY { 
		get { return _scaleY; }
		set { 
			_dirty = true;
			_scaleY = value;
		}
	}
	
	public float scaleZ {
		get { return _scaleZ; }
		set {
			_dirty = true;
			_scaleZ = value;
		}
	}

	/// <summary>
	/// Each axis keeps its sign, so a mirrored element stays mirrored: with scaleX -2 and scaleY 2,
	/// setting 3 gives -3 and 3. The getter reports only scaleX, sign included.
	/// </summary>
	virtual public float scale {
		get { return _scaleX; }
		set {
			_dirty = true;
			_scaleX = value * (_scaleX < 0 ? -1 : 1);
			_scaleY = value * (_scaleY < 0 ? -1 : 1);
			_scaleZ = value * (_scaleZ < 0 ? -1 : 1);
		}
	}
	
	public float rotationX { 
		get { return _rotationX; }
		set {
			_dirty = true;
			_rotationX = value;
		}
	}
	
	public float rotationY { 
		get { return _rotationY; }
		set {
			_dirty = true;
			_rotationY = value;
		}	
	}
	
	public float rotationZ {
		get { return _rotationZ; }
		set {
			_dirty = true;
			_rotationZ = value;
		}
	}

	/// <summary>
	/// Same storage as rotationZ.
	/// </summary>
	public float rotation {
		get { return _rotationZ; }
		set {
			_dirty = true;
			_rotationZ = value;
		}
	}
	
	public float alpha { 
		get { return _alpha; }
		set {
			_dirty = true;
			
			// Channel setters write both the stored value and _color, which render multiplies down
			// the tree.
			_color.a = _alpha = value;
		}
	}
	
	public float red {
		get { return _r; }
		set {
			_dirty = true;
			_color.r = _r = value;
		}
	}
	
	public float green {
		get { return _g; }
		set {
			_dirty = true;
			_color.g = _g = value;
		}
	}

	public float blue {
		get { return _b; }
		set {
			_dirty = true;
			_color.b = _b = value;
		}
	}

	public float offsetX {
		get { return _offsetX; }
		set {
			_dirty = true;
			_offsetX = value;
		}
	}

	public float offsetY {
		get { return _offsetY; }
		set {
			_dirty = true;
			_offsetY = value;
		}
	}

	public float offsetZ {
		get { return _offsetZ; }
		set {
			_dirty = true;
			_offsetZ = value;
		}
	}

	public Color multipliedColor {
		get { return _multipliedColor; }
	}

	virtual public float width {
		get { return _width; }
		set { _width = value; }
	}

	virtual public float height {
		get { return _height; }
		set { _height = value; }
	}
	
	virtual public bool visible {
		get { return _visible; }
		set { 
			_dirty = true;
			_visible = value; 
		}
	}

	public bool dirty {
		get { return _dirty; }
		set { _dirty = value; }
	}

	/// <summary>
	/// Sets the layer on this root and recursively on every child; reading or writing needs a built
	/// root.
	/// </summary>
	public int layer {
		get { return _root.layer; }
		set {
			_root.layer = value;
			foreach(Element element in _children) {
				element.layer = value;
			}
		}
	}

	/// <summary>
	/// Base versions do nothing but echo the input or return 0; subclasses that render sprites
	/// override them.
	/// </summary>
	virtual public string setSortingLayer(string layer) {
		return layer;
	}
	virtual public int getRenderDepth() {
		return 0;
	}

	virtual public int setRenderDepth(int pDepth) {
		return pDepth;
	}

	public int depth {
		get { return _depth; }
		set {
			_depth = value;
		}
	}

	virtual protected void _addEventListeners() { }
	
	virtual protected void _removeEventListeners() { }
	
	virtual protected void _destroyRoot() {
		_root.SetActive(false);
		_root = null;
	}
	
	virtual public void update(float dt) { 
		int i = _children.Count;
		// Walking backwards lets removeElementAtIndex drop index i without shifting children not
		// yet visited; a child is checked for doDelete only after its own update.
		while(i-- > 0) {
			_children[i].update (dt);
			if (_children[i].doDelete) {
				removeElementAtIndex(i, true);
			}
		}
	}

	public virtual T addElement<T>(T pElement) where T : Element
	{
		_children.Add(pElement);

		// The child's transform, layer and parent link follow this element, and the immediate
		// render makes its transform match its fields at once.
		pElement.rootTransform.SetParent(_rootTransform);
		pElement.root.layer = _root.layer;
		pElement.parent = this;
		
		pElement.render();

		return pElement;
	}
	
	/// <summary>
	/// Unlike the other overload this skips the immediate render, so the child's transform keeps
	/// its old values until the next render.
	/// </summary>
	public virtual T addElement<T>(T element, Transform parentTransform) where T : Element {
		_children.Add(element);
		
		element.rootTransform.SetParent(parentTransform);
		element.root.layer = _root.layer;

		element.parent = this;
		
		return element;
	}
	
	/// <summary>
	/// Every entry equal to pElement is removed; the argument is returned whether or not it was
	/// found.
	/// </summary>
	public Element removeElement (Element pElement, bool pDispose = true) {
		int i = _children.Count;
		while(i-- > 0) {
			if(_children[i] == pElement) {
				removeElementAtIndex(i, pDispose);
			}
		}

		return pElement;
	}
	
	public Element removeElementAtIndex(int pIndex, bool pDispose = true) {
		Element element = _children[pIndex];
		_children.RemoveAt(pIndex);
		
		if(pDispose) element.dispose();
		return element;
	}
	
	/// <summary>
	/// Velocity is per unit of dt: velocity x 10 with dt 0.5 moves x by 5.
	/// </summary>
	protected void _updatePosFromVelocity (float dt) {
		_pos.x += _velocity.x * dt;
		_pos.y += _velocity.y * dt;
		_pos.z += _velocity.z * dt;
	}

	public void setOverrideScale (float pX = 1, float pY = 1, float pZ = 1) {
		_overrideScaleX = pX;
		_overrideScaleY = pY;
		_overrideScaleZ = pZ;
		dirty = true;
	}
	
	virtual public void render() 
	{
		// _pos carries its own dirty flag, checked alongside _dirty, and both are cleared before
		// writing.
		if(_dirty || _pos.dirty)
		{	
			_dirty = false;
			_pos.dirty = false;
			
			// Y and all rotation angles are negated when written, and offsets are added here
			// without changing the stored pos.
			_rootTransform.localPosition = new Vector3(pos.x + offsetX, -(pos.y + offsetY), pos.z + offsetZ);
			_rootTransform.localRotation = Quaternion.Euler(new Vector3(-rotationX, -rotationY, -rotationZ));
			
			// Z scale is always written as 1.
			_rootTransform.localScale = new Vector3(scaleX * _overrideScaleX, scaleY * _overrideScaleY, 1);
			_postRender();
		}

		//Multiply color
		_multipliedColor.r = _color.r;
		_multipliedColor.g = _color.g;
		_multipliedColor.b = _color.b;
		_multipliedColor.a = _color.a;

		// A parent renders before its children, so its multipliedColor is already current: parent
		// alpha 0.5 and child alpha 0.5 give 0.25.
		if(_parent != null) {
			_multipliedColor.r *= _parent.multipliedColor.r;
			_multipliedColor.g *= _parent.multipliedColor.g;
			_multipliedColor.b *= _parent.multipliedColor.b;
			_multipliedColor.a *= _parent.multipliedColor.a;
		}
		_applyColor();

		foreach(Element element in _children) {
			element.render();
		}

		// Visibility is applied last through SetActive, after children have rendered.
		if(_root != null)  
			_root.SetActive(visible);
	}
	
	virtual protected void _postRender() {
		
	}

	virtual protected void _applyColor() {}
	
	/// <summary>
	/// Renders children in reverse order and then calls renderChildren on each from that child.
	/// </summary>
	public void renderChildren() {
		int i = _children.Count;
		while(i-- > 0) {
			_children[i].render();
			_children[i].renderChildren();
		}
	}
	
	virtual public Element setColor(float r=1, float g=1, float b=1, float a=1) {
		red = r;
		green = g;
		blue = b;
		alpha = a;
		
		return this;
	}
	
	public Element setColorInt(int r=255, int g=255, int b=255, int a=255) {
		// Converts 0–255 channels to 0–1: 128 becomes about 0.502.
		return setColor(r/255f, g/255f, b/255f, a/255f);
	}

	public Element parent
	{
		get { return _parent;}
		set { _parent = value;}
	}
}
