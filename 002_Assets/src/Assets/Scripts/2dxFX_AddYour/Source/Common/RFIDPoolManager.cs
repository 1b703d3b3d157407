/*
 * Keeps one pool of RFIDElement objects per TOY_ITEM key and hands out elements from it. Before
 * each request, a pool sorts its elements among off, on and leaving lists by polling each
 * element's isOn and isOff flags. createPool must run for a key before getItem or getActiveItems,
 * because both index the dictionary directly and a missing key throws. dispose disposes every pool
 * and then drops the dictionary, so the manager cannot be used afterwards.
 */
using System.Collections.Generic;

public class RFIDPoolManager{

  public delegate RFIDElement PoolDelegate();

  private Dictionary<TOY_ITEM, RFIDPoolData> _poolData;

  //______________________________________ C'TOR

  public RFIDPoolManager(){
    _poolData = new Dictionary<TOY_ITEM, RFIDPoolData>();
  }

  //______________________________________ PUBLIC

  public void dispose(){
    foreach(KeyValuePair<TOY_ITEM, RFIDPoolData> pair in _poolData){
      pair.Value.dispose();
    }
    _poolData = null;
  }

  public void createPool(TOY_ITEM key, PoolDelegate poolDelegate, int maxCount = 5){
    // A second createPool for the same key only logs an error; the first pool and its delegate are
    // kept.
    if(_poolData.ContainsKey(key)){
      UnityEngine.Debug.LogError("[PoolManager](createPool) - Pool dictionary already contains the key: "+key);
    } else {
      _poolData.Add(key, new RFIDPoolData(poolDelegate, maxCount));
    }
  }

  public RFIDElement getItem(TOY_ITEM key){
    return _poolData[key].requestItem();
  }

  public List<RFIDElement> getActiveItems(TOY_ITEM key){
    return _poolData[key].activeItems;
  }
}

/// <summary>
/// Elements move from on to leaving once isOn is false, and from leaving to off once isOff is true;
/// only off elements are handed out again without limit checks.
/// </summary>
public class RFIDPoolData {
  // The Lists
  private List<RFIDElement> _offList;
  private List<RFIDElement> _onList;
  private List<RFIDElement> _leavingList;
  // The delegate
  private RFIDPoolManager.PoolDelegate _poolDelegate;
  // The max count
  private int _maxCount;

  public RFIDPoolData(RFIDPoolManager.PoolDelegate poolDelegate, int maxCount=5){
    _poolDelegate = poolDelegate;
    _maxCount = maxCount;

    _offList = new List<RFIDElement>();
    _onList = new List<RFIDElement>();
    _leavingList = new List<RFIDElement>();
  }

  //_________________________________________________________ GET

  public List<RFIDElement> activeItems {
    get { return _onList; }
  }

  //_________________________________________________________ PUBLIC

  public void dispose(){
    _offList.Clear();
    _onList.Clear();
    _leavingList.Clear();

    _offList = null;
    _onList = null;
    _leavingList = null;
    _poolDelegate = null;
  }

  /// <summary>
  /// Returns the first element already on. Otherwise it takes, in order, the oldest off element, a
  /// new element from the delegate while the pool is under its max count, or the oldest leaving
  /// element.
  /// </summary>
  public RFIDElement requestItem(){

    _cleanLists();

    RFIDElement e = null;
    if(_onList.Count == 0){
      if(_offList.Count == 0){
        // Create a new item!
        if(_maxCount > (_offList.Count + _onList.Count + _leavingList.Count)){
          e = _poolDelegate();
        } else {
          e = _leavingList[0];
          _leavingList.RemoveAt(0);
        }
      } else {
        e = _offList[0];
        _offList.RemoveAt(0);
      }
      _onList.Add(e);

    } else {
      // An element that is already on is returned without being added to the on list again.
      e = _onList[0];
    }

    return e;
  }

  //_________________________________________________________ PRIVATE

  // Sorts the stages into the correct lists
  private void _cleanLists(){

    // Check the On list
    int i = _onList.Count;
    // Walks backwards so RemoveAt does not shift the indices still to be visited.
    while(i-- > 0){
      if(!_onList[i].isOn){
        _leavingList.Add(_onList[i]);
        _onList.RemoveAt(i);
      }
    }
    // Check the leaving list
    i = _leavingList.Count;
    while(i-- > 0){
      if(_leavingList[i].isOff){
        _offList.Add(_leavingList[i]);
        _leavingList.RemoveAt(i);
      }
    }
  }
}
