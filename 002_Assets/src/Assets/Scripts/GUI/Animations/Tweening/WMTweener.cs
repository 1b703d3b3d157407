using System.Collections.Generic;
using System.Linq;

/// <summary>Main tween management object</summary>
public class WMTweener
{
    /// <summary>
    /// Arguments are start value, total change (dest - origin), elapsed time and duration.
    /// </summary>
    public delegate float EaseDelegate(float pStartVal, float pDiff, float pEl, float pDur);//alias for convenience

    /// <summary>
    /// At most one tracker per target object. Targets are matched by reference equality.
    /// </summary>
    private List<WMTweenTracker> _targets;

    /// <summary>CTOR</summary>
    public WMTweener()
    {
        _targets = new List<WMTweenTracker>();
    }

    /// <summary>DTOR</summary>
    public void dispose()
    {
        foreach(WMTweenTracker t in _targets)
        {
            t.dispose();
        }
        // After this, only stop() tolerates the null list.
        _targets = null;
    }

    /// <summary>Update should be called either on an update loop; if called independently, recommend using a WorkerThread for pretty framerate"</summary>
    /// <param name="pScaledTime">The DeltaTime milliseconds that have passed since the last frame</param>
    public void update(float dt)
    {
        int len; WMTweenTracker t;

        // Iterate over a copy, because completion handlers can call tween or stop and change
        // _targets during the pass.
        WMTweenTracker[] snapshot = _targets.ToArray();
        len = snapshot.Length;
        while (len-- > 0)
        {
            t = snapshot[len];
            // Skip trackers that a handler already stopped earlier in this pass.
            if (!_targets.Contains(t)) continue;
            t.update(dt);
            // Remove returns false if something else already removed the tracker, so it is
            // disposed only once.
            if (t.isComplete && _targets.Remove(t))
            {
                t.dispose();
            }
        }
    }

    /// <summary>Convenience method to check if a target object (should be a reference) has tweens running or not</summary>
    /// <param name="pTarget">The target object you're wanting to check</param>
    /// <returns>true if the targetObj has any tweens; false if not</returns>
    public bool hasTween(object pTarget)
    {
        foreach(WMTweenTracker t in _targets)
        {
            if (t.target == pTarget) return true;
        }
        return false;
    }

    /// <summary>The tween management speciality; when multiple tweens are to be called on the same target object</summary>
    /// <param name="target">Component or object to be tweened</param>
    /// <param name="duration">Duration of this tween</param>
    /// <param name="properties">Variables to be tweened over time; see TWEEN_PROPERTIES for common properties; if you create a custom object, you can use any numerical getter/setter properties</param>
    /// <param name="overwrite">Boolean to over the target component if it already has any tweens; true will overwrite the tween; false will add the tween</param>
    /// <param name="ease">Type of easing; see EASE; there are EASE_OUT, EASE_IN, EASE for SINE, LINEAR, QUAD, CUBIC, BOUNCE, etc</param>
    /// <param name="delay"> Delay this tween</param>
    /// <param name="thread">For internal queueing purposes; good to keep queued tweens on a separate thread if you just "need to keep adding the same sequence of tween to the same component"</param>
    /// <returns>TWeenDef for easy delegate and function chaining</returns>
    public WMTweenDef tween(object target, float duration, Dictionary<string, float> properties, bool overwrite = true, EASE ease = EASE.LINEAR, float delay = 0, string thread = "")
    {
        WMTweenDef twn;
        twn = new WMTweenDef(target, duration, ease, delay, properties);
        foreach (WMTweenTracker twnTracker in _targets)//if target already exists, see if it has tweens and overwrite and add on top
        {
            if (twnTracker.target == target)
            {
                // Overwrite clears only the named thread. Other threads on the same target keep
                // running.
                if (overwrite) twnTracker.clearTweens(thread);
                twnTracker.addTween(twn, thread);
                return twn;
            }
        }

        //else make a new target with the targets tweens
        WMTweenTracker t = new WMTweenTracker (target);
        _targets.Add(t);
        t.addTween(twn, thread);
        t = null;
        return twn;
    }

    /// <summary>Halt all tweens running for the target</summary>
    /// <param name="pTarget">The object target you want to halt tweens for</param>
    public void stop(object pTarget)
    {
        if (_targets == null) return;

        int len = _targets.Count;
        while (len-- > 0)
        {
            // Returns after the first match, since each target has only one tracker.
            if (_targets[len].target == pTarget)
            {
                _targets[len].dispose();
                _targets.RemoveAt(len);
                return;
            }
        }
    }

    /// <summary>Halts only a selected thread of tweens for the target object</summary>
    /// <param name="pTarget">The object target you want to halt tweens for</param>
    /// <param name="pThread">The thread that you identify with tween(pTarget, pDur, pProperties, pOverwrite, pEase, pDelay, thread="myThread")</param>
    public void stop (object pTarget, string pThread)
    {
        if (_targets == null) return;

        int len = _targets.Count;
        while (len-- > 0)
        {
            if (_targets[len].target == pTarget)
            {
                _targets[len].clearTweens(pThread);
                return;
            }
        }
    }

    /// <summary>Halt all tween targets in the system</summary>
    public void stopAllTweens()
    {
        while (_targets.Count > 0)
        {
            _targets[_targets.Count - 1].dispose();
            _targets.RemoveAt(_targets.Count - 1);
        }
    }

    private int _uniqueTimer;
    private object _empty = new object();//used as the target element for the generic tween
    /// <summary>Convenience method used to simply track how long something is running; ticket uses this somewhat</summary>
    /// <param name="pDuration">How long this generic timer runs for</param>
    /// <param name="pDelay">(optional) Timer wait time before starting; default 0</param>
    /// <returns>An appropriately given WMTween reference with all your convenience function and delegate chains</returns>
    public WMTweenDef timer(float pDuration, float pDelay = 0)
    {
        // Every timer shares the _empty target. The unique thread name ("tim0", "tim1", ...) keeps
        // overwrite from cancelling other timers. With no properties, it only waits out its delay
        // and duration, then fires onComplete.
        return tween(_empty, pDuration, new Dictionary<string, float>(), true, EASE.EASE, pDelay, "tim" + _uniqueTimer++);
    }
}

/// <summary>An internal class that identifies or manages the "target" and its good that each target only has ONE per tweener</summary>
internal class WMTweenTracker
{
    /// <summary>
    /// Both lists are static and shared by every tracker in every tweener. Each caller drains them
    /// before returning.
    /// </summary>
    private static List<string> _tweenRemoval = new List<string>();//Temporary storage for which tweens need to be removed once tweens (delay and progression) are done
    private static List<string> _tweenUpdate = new List<string>();//Temporary storage for which tweens need to be updated from top to bottom

    private object _target;//target object in general
    private Dictionary<string, List<WMTweenDef>> _tweens;//Threads of tweens identified by name each have multiple threads

    private int _threadCount;//how many threads are there left?
    private bool _isComplete;//Is thread done? this bool is needed to flag for the Tweener to clean this class

    public WMTweenTracker(object pTarget)
    {
        _target = pTarget;
        _tweens = new Dictionary<string, List<WMTweenDef>>();
        _threadCount = 0;
        _isComplete = false;
    }

    /// <summary>DTOR</summary>
    public void dispose()
    {
        clearAllTweens();

        _target = null;
        _tweens = null;//happens in clearAll
    }

    /// <summary>The main update call for this thread.</summary>
    /// <param name="pScaledTime">The ticket-scaled dt since last update</param>
    public void update(float dt)
    {
        // Thread names are copied first, because handlers may add or clear threads and modifying
        // the dictionary mid-enumeration would throw.
        foreach (string key in _tweens.Keys)
        {
            _tweenUpdate.Add(key);
        }

        //key represents the thread name
        while (_tweenUpdate.Count > 0)
        {
            _updateThread(dt, _tweenUpdate[0]);
            // A handler that stops this target drains the shared list through clearAllTweens, so
            // it can already be empty here.
            if (_tweenUpdate.Count > 0) _tweenUpdate.RemoveAt(0);
            else UnityEngine.Debug.Log("TWEEN UPDATE COUNT IS 0 FOR SOME REASON!");
        }

        _runRemoval();

        // The tracker completes only after its emptied threads are removed. This is one update
        // after the last tween finishes.
        if (_threadCount < 1)
        {
            _isComplete = true;//Tell external system "I'm done here. I've completed the target."
        }
    }
    private void _updateThread(float dt, string pThread)
    {
        // An empty thread is marked here and removed by _runRemoval after all threads are updated.
        int len = _tweens[pThread].Count;
        if (len < 1)
        {
            _tweenRemoval.Add(pThread);//Inform TweenTracker that this thread is done
            return;
        }

        // Only the head of each thread advances. Later entries wait their turn.
        _tweens[pThread][0].update(dt);//each thread goes one-by-one
        // A completion handler may have stopped this target, which disposes the tracker and nulls
        // _tweens.
        if (_tweens == null) return;
        if (_tweens[pThread][0].isComplete)
        {
            _tweens[pThread][0].dispose();
            _tweens[pThread].RemoveAt(0);
            // The next queued tween starts in the same frame and receives the full dt again, not
            // the leftover time.
            _updateThread(dt, pThread);
        }
    }

    /// <summary>Get target reference of the thread</summary>
    public object target
    {
        get { return _target; }
    }
    /// <summary>To know when to clean this target's object thread </summary>
    public bool isComplete
    {
        get { return _isComplete; }
        set { _isComplete = value; }
    }

    /// <summary>CLean up all tweens, ssense we're destorying everything</summary>
    private void clearAllTweens()
    {
        foreach (string key in _tweens.Keys)
        {
            _tweenUpdate.Add(key);
        }

        while (_tweenUpdate.Count > 0)
        {
            clearTweens(_tweenUpdate[0]);
            _tweenUpdate.RemoveAt(0);
        }
    }
    /// <summary>Called to clear out a single thread of this tweener target object</summary>
    /// <param name="pThread">The string name of which thread to clear out for the thread object</param>
    public void clearTweens(string pThread)
    {
        // Unknown thread names are ignored.
        if(!_tweens.ContainsKey(pThread)) return;

        while(_tweens[pThread].Count > 0)
        {
            _tweens[pThread][0].dispose();
            _tweens[pThread].RemoveAt(0);
        }

        // Removal runs at once, which also lowers _threadCount.
        _tweenRemoval.Add(pThread);
        _runRemoval();
    }
    private void _runRemoval()
    {
        while (_tweenRemoval.Count > 0)
        {
            _tweens.Remove(_tweenRemoval[0]);
            _tweenRemoval.RemoveAt(0);
            _threadCount--;
        }
    }

    /// <summary>Add the specfied tween to the given eThread of target objecct</summary>
    /// <param name="pDef">The TweenDef reference of what to tween</param>
    /// <param name="pThread">The name of hte thread for this tween</param>
    public void addTween(WMTweenDef pDef, string pThread)
    {
        // A new thread name raises the thread count. An existing name appends to the end of its
        // queue.
        if (!_tweens.ContainsKey(pThread))
        {
            _threadCount++;
            _tweens[pThread] = new List<WMTweenDef>();
        }

        _tweens[pThread].Add(pDef);
    }
}

/// <summary>Internal object that manages muliple objects of same property type</summary>
internal class PropertyTween
{
    public delegate float GetterDelegate();
    public delegate void SetterDelegate(float pVal);

    private float _origin;
    private float _dest;

    private SetterDelegate _setter;
    private GetterDelegate _getter;
    
    public PropertyTween(float pDest, GetterDelegate pGetter, SetterDelegate pSetter)
    {
        // The real origin is read in setOrigin when the tween starts, not here.
        _origin = 0f;
        _dest = pDest;
        _getter = pGetter;
        _setter = pSetter;
    }

    public void dispose()
    {
        _getter = null;
        _setter = null;
    }

    public void setOrigin()
    {
        _origin = _getter();
    }

    public void applyDest()
    {
        _setter(_dest);
    }

    public void update(WMTweener.EaseDelegate pEase, float pProgress, float pDuration)
    {
        // Example: origin 0, dest 1, eased through pEase at progress/duration.
        _setter (pEase (_origin, _dest - _origin, pProgress, pDuration));
    }
}

///<summary>Definitions sent back to the caller so we can add function and delegate handling on command (pseudo chaining)</summary>
public class WMTweenDef
{
    public delegate void TweenCompleteDelegate(params object[] parameters);

    private PropertyTween[] _properties;
    private WMTweener.EaseDelegate _easeFunction;
    private TweenCompleteDelegate _completionHandler;

    private bool _started;

    private float _duration;
    private float _delay;
    private bool _isComplete;
    private float _progress;
    private float _ratio;

    private object _target;

    public bool paused;

    public WMTweenDef(object pTarget, float pDur, EASE pEase, float pDelay, Dictionary<string, float> pProperties)
    {
        // Keys are matched by exact, case-sensitive name against public instance properties.
        // Binding requires a public float getter and setter, otherwise CreateDelegate throws.
        var props = pTarget.GetType().GetProperties();
        var list = new List<PropertyTween>();
        _target = pTarget;

        foreach (string key in pProperties.Keys)
        {
            bool foundSomething = false;

            foreach (var propInfo in props)
            {
                if (propInfo.Name == key)
                {
                    foundSomething = true;
                    list.Add(new PropertyTween(
                        pProperties[key],
                        (PropertyTween.GetterDelegate)System.Delegate.CreateDelegate(typeof(PropertyTween.GetterDelegate), pTarget, propInfo.GetGetMethod()),
                        (PropertyTween.SetterDelegate)System.Delegate.CreateDelegate(typeof(PropertyTween.SetterDelegate), pTarget, propInfo.GetSetMethod())
                        ));
                }
            }

            if (!foundSomething)
            {
                // Unmatched keys are skipped. The tween still runs for its full duration and fires
                // onComplete.
                UnityEngine.Debug.Log("[WMTweenDef](new) Can't find property '" +key + "' on object '" + pTarget.ToString() + "'");
            }
        }

        _properties = list.ToArray();
        list = null;
        props = null;

        _duration = pDur;
        _delay = pDelay;
        _easeFunction = PennerManager.getEaseMethod (pEase);
        _isComplete = false;
        _completionHandler = null;
        _progress = 0;
        _started = false;
        paused = false;
    }

    /// <summary>DTOR</summary>
    public void dispose()
    {
        foreach (PropertyTween p in _properties) p.dispose();

        _properties = null;
        _easeFunction = null;
        _completionHandler = null;
    }

    private void _start()
    {
        _isComplete = false;
        _started = true;

        foreach (PropertyTween p in _properties)
        {
            p.setOrigin();
        }
    }

    /// <summary>Update called from the TweenTracker object</summary>
    /// <param name="pScaledTime">The ticket-scaled dt since last update</param>
    public void update(float dt)
    {
        // Pausing also freezes the remaining delay.
        if (paused) return;

        if (_delay > 0)
        {
            _delay -= dt;
            // The frame that ends the delay also advances progress by its full dt.
            if (_delay > 0) return;
        }

        // With a null target, the tween completes without calling the completion handler.
        if (_target == null)
        {
            _isComplete = true;
            return;
        }

        if (!_started) _start();

        _progress += dt;
        if (_progress > _duration) _progress = _duration;

        // Ratio is truncated to three decimals, e.g. 0.1s of 0.3s gives 0.333. It stays 0 until
        // the tween starts.
        _ratio = UnityEngine.Mathf.Floor(_progress / _duration * 1000) / 1000;

        if (_progress >= _duration)
        {
            foreach (PropertyTween p in _properties)
            {
                // The last frame writes the exact destination instead of an eased value.
                p.applyDest();
            }

            // The handler runs before _isComplete is set and receives no arguments.
            if (_completionHandler != null) _completionHandler();

            _isComplete = true;
        }
        else
        {
            foreach (PropertyTween p in _properties)
            {
                p.update(_easeFunction, _progress, _duration);
            }
        }
    }

    /// <summary>Used by TweenTracker to decide if this object/tween should removed</summary>
    public bool isComplete
    {
        get { return _isComplete; }
        set { _isComplete = value; }
    }

    /// <summary>How long this tween has been running for relative to its duration</summary>
    public float ratio
    {
        get { return _ratio; }
    }

    /// <summary>Function chaining option: set a delay for this tween</summary>
    public WMTweenDef delay(float pDelay)
    {
        // Replaces the remaining delay rather than adding to it.
        _delay = pDelay;
        return this;
    }

    /// <summary>Function chaining option: change the ease/timing function</summary>
    public WMTweenDef ease(EASE pEase)
    {
        _easeFunction = PennerManager.getEaseMethod(pEase);
        return this;
    }

    /// <summary>Function chaining option: Specify a delegate to call once this onComplete is over</summary>
    public WMTweenDef onComplete(TweenCompleteDelegate pFunction)
    {
        _completionHandler = pFunction;
        return this;
    }

    public WMTweenDef onComplete(System.Action pFunction)
    {
        // Wrapped so a parameterless Action can be used, ignoring the arguments.
        return onComplete(delegate(object[] parameters) { pFunction(); });
    }
}
