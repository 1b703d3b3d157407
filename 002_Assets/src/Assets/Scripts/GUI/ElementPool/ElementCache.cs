using System;
using UnityEngine;

public class ElementCache
{
    private string    _id;

    private GameObject        _cacheContainer;
    private Transform         _cacheTransform;
    private ICacheableElement[]  _cache;
    private int               _cacheIndex;

    private int _initFill;
    private int _resizeStep;

    private Type _type;

    public ElementCache(Type pType, string pId, int pCacheSize, int pCacheInit, int pResizeStep = 20)
    {
        _cacheContainer = new GameObject(pId);
        _id = pId;
        _cacheTransform = _cacheContainer.transform;
        _cache = new ICacheableElement[pCacheSize];
        _cacheIndex = 0;

        _initFill = pCacheInit;
        _resizeStep = pResizeStep;

        _type = pType;
    }

    /// <summary>DTOR</summary>
    public void dispose()
    {
        UnityEngine.Object.Destroy(_cacheContainer);
        _cacheContainer = null;
        _cacheTransform = null;
    }

    /// <summary>Called to fill the given cache as part of the loading screen</summary>
    /// <param name="pAmt">How many items do we fill this cache with? -1 for "MAKE TILL DONE"</param>
    /// <returns>true if this cache is full; false if there is still more to make</returns>
    public bool fillCache(int pAmt)
    {
        while (_cacheIndex < _initFill)
        {
            ICacheableElement newDC = Activator.CreateInstance(_type) as ICacheableElement;
            newDC.setReturnFunction(returnFunction);
            newDC.dispose();
            newDC = null;

            if(pAmt > 0)//if 0, create max DCs as promised I guess
            {
                if (--pAmt <= 0)
                {
                    return false;//we used all out frame resources
                }
            }
        }

        return true;//we completed all the cache promises
    }

    /// <summary>The return function to return this Element back to the cache, called from the Element itself</summary>
    /// <param name="pReturn">The Element that wants to be put back into this cache</param>
    public void returnFunction (ICacheableElement pReturn)
    {
        _cacheIndex++;
        if (_cacheIndex >= _cache.Length)
        {
            Array.Resize(ref _cache, _cache.Length + _resizeStep);
            Debug.Log("[ElementCache](returnFunction) Resized " + _id + " Cache to " + _cache.Length);
        }
            
        _cache[_cacheIndex] = pReturn;
        pReturn.rootTransform.SetParent(_cacheTransform);
    }

    /// <summary>Called when the process system needs an Element with this type of Element</summary>
    /// <typeparam name="T">An exact type of Element class like: CCharacter, CButton, CTextField</typeparam>
    /// <returns>Either a pre-populated or instantiated version of the request Element</returns>
    public T requestElement<T>() where T : class, ICacheableElement, new()
    {
        T requestedDC;
        if (_cacheIndex > 0)
        {
            requestedDC = _cache[_cacheIndex] as T;
            _cache[_cacheIndex] = null;
            _cacheIndex--;
        }
        else
        {
            requestedDC = new T ();
            requestedDC.setReturnFunction(returnFunction); //because if this class was constructed through the cache's type, it cannot obviously identify its caching return function, so doesn't work that way.
        }

        return requestedDC;
    }
}
