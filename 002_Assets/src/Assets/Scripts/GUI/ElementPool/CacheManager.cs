using System;
using System.Collections.Generic;
using UnityEngine;

public class CacheManager
{
    private Dictionary<System.Type, ElementCache> _caches;

    public CacheManager()
    {
        _caches = new Dictionary<System.Type, ElementCache>();
    }

    /// <summary>DTOR</summary>
    public void dispose ()
    {
        foreach(ElementCache c in _caches.Values)
        {
            c.dispose();
        }
        _caches = null;
    }

    /// <summary>Add a specifically-typed Element class for caching</summary>
    /// <typeparam name="T">An exact type of Element class like: CCharacter, CButton, CTextField</typeparam>
    /// <param name="pId">Just an identifier in case you want to attach a specific "name" to a pool, but isn't required</param>
    /// <param name="pCacheSize">The maximum size of the cached DCs</param>
    /// <param name="pCacheInit">The number of Elements to fill this cache knowing that we're guessing how many we'll really need</param>
    /// <param name="pResizeStep">When it comes to the true use amount of the cache and we've reached the max, how many await steps to grow by</param>
    public void addCache<T> (string pId, int pCacheSize, int pCacheInit, int pResizeStep) where T : ICacheableElement
    {
        _caches.Add(typeof(T), new ElementCache(typeof(T), pId, pCacheSize, pCacheInit, pResizeStep));
    }

    /// <summary>Called by the loadingscreen so we can get the new DCs cached while the app is loading</summary>
    /// <param name="pAmt">The designated number of frames or objects to attach to this frame until finished</param>
    /// <returns>whether or not the loading process is finished</returns>
    public bool processFill(int pAmt)
    {
        foreach (ElementCache c in _caches.Values)
        {
            if (!c.fillCache(pAmt))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>The requester method that requests a specific type of Element to use</summary>
    /// <typeparam name="T">An exact type of Element class like: CCharacter, CButton, CTextField</typeparam>
    /// <returns>Either a pre-populated or instantiated version of the request Element</returns>
    public T requestElement<T>() where T : class, ICacheableElement, new()
    {
        return _caches[typeof(T)].requestElement<T>();
    }
}
