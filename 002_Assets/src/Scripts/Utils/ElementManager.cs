/*
 * Holds top-level Elements in a sparse array whose freed slots are reused, parenting each under
 * one container GameObject on a default layer. update runs every live element, disposing and
 * nulling any flagged doDelete and rendering the rest. The array starts at 50 slots and grows in
 * steps of 50.
 */
using UnityEngine;

public class ElementManager 
{
	private Element[] _elements;

	private string _id;
	private GameObject _container;
	private Transform _containerTransform;
	
	private int _defaultLayer;

	public ElementManager (string id, int defaultLayer=0) {
		_id = id;
		_defaultLayer = defaultLayer;

		_container = new GameObject("ElementManager " + _id);
		_container.layer = _defaultLayer;
		_containerTransform = _container.transform;
		

		_elements = new Element[50];
	}

	public void dispose() {
		for(int i = 0; i < _elements.Length; i++) {
			if(_elements[i] == null)
				continue;

			_elements[i].dispose();
		}
		_elements = null;

		GameObject.Destroy(_container);
		_container = null;
		_containerTransform = null;

		_id = null;
	}

	public GameObject root {
		get { return _container; }
	}

	public Transform rootTransform {
		get { return _containerTransform; }
	}

	public void update (float dt) {
		int i = _elements.Length;
		// Walks slots from the end, skipping empty ones.
		while(i-- > 0) {
			if(_elements[i] == null)
				continue;

			_elements[i].update(dt);
			if(_elements[i].doDelete) {
				_elements[i].dispose();
				_elements[i] = null;
			}
			else {
				_elements[i].render();
			}
		}
	}

	public T addElement<T>(T element) where T : Element {
		int freeIndex = _getFreeElementIndex();
		// When full, the free index equals the old length and stays valid after growth: 50 full
		// slots give index 50 and growth to 150.
		if(freeIndex >= _elements.Length) {
			enlargeArrayTo(_elements.Length + 50);
		}

		_elements[freeIndex] = element;

		element.layer = _defaultLayer;
		element.root.transform.SetParent(_container.transform);
		element.render();

		return element;
	}

	public void enlargeArrayTo(int minAmount) {
		// Rounds past the next multiple of 50: 100 becomes 150, 120 becomes 150.
		minAmount = (Mathf.FloorToInt(minAmount /50f) + 1) * 50;
		if(_elements.Length >= minAmount) return;

		// Make a new array
		Element[] oldElements = _elements;
		_elements = new Element[minAmount];

		// Transfer references from old array to new array
		for(int i=0; i<oldElements.Length; i++) {
			_elements[i] = oldElements[i];
		}

		// Clear old array
		oldElements = null;
		
		Debug.Log("[ElementManager](_enlargeArray) Enlarged array to " + _elements.Length);
	}

	/// <summary>
	/// Returns the first null slot, or the array length when none is free.
	/// </summary>
	private int _getFreeElementIndex() {
		int i = 0;
		while(i < _elements.Length) {
			if(_elements[i] == null)
				return i;

			i++;
		}

		return _elements.Length;
	}
}
