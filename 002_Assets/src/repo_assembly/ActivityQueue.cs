/*
 * Runs a first-in, first-out queue of activities keyed by enum values of T, with at most one entry
 * current at a time. Each queueActivity overload wraps its payload in an Activity subclass and
 * appends it. When nothing is current, the new entry starts at once. finishActivity or
 * finishAnyActivity disposes the current entry and starts the head of the list. Starting an entry
 * removes it from the list, makes it current and raises eventActivityStart. A started
 * ActivityDelegate is finished straight after its start event, so the queue moves on without a
 * finish call.
 */
using System;
using System.Collections.Generic;

public class ActivityQueue<T> where T : struct, IConvertible {
    public delegate void ActivityEvent(Activity activity);

    private List<Activity> _activityQueue;

    private Activity _currentActivity;

    public ActivityQueue() {
        // The generic constraints cannot require an enum, so a non-enum T such as int is refused
        // here at run time.
        if (!typeof(T).IsEnum) {
            throw new ArgumentException("T must be an enumerated type");
        }

        _activityQueue = new List<Activity>();
        _currentActivity = null;
    }

    #region event

    public event ActivityEvent eventActivityStart;

    #endregion event

    #region functions

    /// <summary>
    /// Disposes each waiting entry and drops the list; with the list null, no queue or finish call
    /// may follow.
    /// </summary>
    public void dispose() {
        for (int i = 0; i < _activityQueue.Count; i++) {
            _activityQueue[i].dispose();
        }
        _activityQueue.Clear();
        _activityQueue = null;
    }

    /// <summary> Clears out an activity by id has finished in the activity queue. </summary>
    public void finishActivity(T activityId) {
        if (_currentActivity == null) {
            return;
        }

        // An id that differs from the current one is ignored, so finishing an entry that is still
        // waiting does nothing: with SPLASH current and UPDATE waiting, finishActivity(UPDATE)
        // leaves both in place.
        if (_currentActivity.id.Equals(activityId)) {
            _currentActivity.dispose();
            _currentActivity = null;

            if (_activityQueue.Count >= 1) {
                _primeActivity(_activityQueue[0]);
            }
        }
    }

    /// <summary>
    /// Unlike finishActivity, this ends whatever is current regardless of id, and it also starts
    /// the head entry when nothing was current.
    /// </summary>
    public void finishAnyActivity(){
        if(_currentActivity != null){
            _currentActivity.dispose();
            _currentActivity = null;
        }

        if (_activityQueue.Count >= 1) {
            _primeActivity(_activityQueue[0]);
        }
        else{
            _currentActivity = null;
        }
    }

    public void queueActivity(T id) {
        Activity activity = new Activity(id);

        _activityQueue.Add(activity);
        _checkForCurrentActivity();
    }

    public void queueActivity(T id, float x, float y, float z) {
        Activity activity = new ActivityFloat3(id, x, y, z);

        _activityQueue.Add(activity);
        _checkForCurrentActivity();
    }

    public void queueActivity(T id, string stringValue) {
        Activity activity = new ActivityString(id, stringValue);

        _activityQueue.Add(activity);
        _checkForCurrentActivity();
    }

    public void queueActivity(T id, SOUND sound) {
        Activity activity = new ActivitySound(id, sound);

        _activityQueue.Add(activity);
        _checkForCurrentActivity();
    }

    public void queueActivity(T id, EmptyDelegate actionDelegate) {
        Activity activity = new ActivityDelegate(id, actionDelegate);

        _activityQueue.Add(activity);
        _checkForCurrentActivity();
    }
    #endregion functions

    #region properties

    public Activity currentActivity {
        get {
            return _currentActivity;
        }
    }

    #endregion properties

    #region helper functions

    /// <summary>
    /// Called after each append, so the list holds at least the new entry; when an entry is already
    /// current, the new one just waits.
    /// </summary>
    private void _checkForCurrentActivity() {
        if (_currentActivity == null) {
            _primeActivity(_activityQueue[0]);
        }
    }

    /// <summary>
    /// The entry leaves the list before the start event, so a listener that finishes it during the
    /// event primes the next entry, not this one again. Example: with A queued and then B,
    /// finishing A inside A's start event removes and starts B while this call is still running.
    /// </summary>
    private void _primeActivity(Activity activity) {
        if (_currentActivity == null) {
            _currentActivity = activity;
            _activityQueue.RemoveAt(0);
            _dispatchActivityStartEvent();

            // A delegate entry reaches listeners only through the start event and is then
            // finished, so anything it should run has to happen during that event.
            if (_currentActivity is ActivityDelegate) {
                finishAnyActivity();
            }
        }
    }

    private void _dispatchActivityStartEvent() {
        // With no subscriber, an entry still becomes current and waits for a finish call.
        if (eventActivityStart == null) {
            return;
        }

        if (_currentActivity != null) {
            eventActivityStart(_currentActivity);
        }
    }
    #endregion helper functions

    #region Activity classes

    /// <summary>
    /// Base entry carrying just the id; subclasses add a payload and may clear it in dispose.
    /// </summary>
    public class Activity {
        private T _id;

        public Activity(T id) { _id = id; }

        public T id {
            get {
                return _id;
            }
        }

        public virtual void dispose() { }
    }

    public class ActivityFloat3 : Activity {
        private float _x;

        private float _y;

        private float _z;

        public ActivityFloat3(T id, float x, float y, float z) : base(id) {
            _x = x;
            _y = y;
            _z = z;
        }

        public float x {
            get {
                return _x;
            }
        }

        public float y {
            get {
                return _y;
            }
        }

        public float z {
            get {
                return _z;
            }
        }
    }

    public class ActivityString : Activity {
        private string _stringValue;

        public ActivityString(T id, string stringValue) : base(id) { _stringValue = stringValue; }

        public string stringValue {
            get {
                return _stringValue;
            }
        }

        public override void dispose() {
            base.dispose();
            _stringValue = null;
        }
    }

    public class ActivitySound : Activity {
        private SOUND _sound;

        public ActivitySound(T id, SOUND sound) : base(id) { _sound = sound; }

        public SOUND sound {
            get {
                return _sound;
            }
        }
    }

    public class ActivityDelegate : Activity {
        private EmptyDelegate _activityDelegate;

        public ActivityDelegate(T id, EmptyDelegate actionDelegate) : base(id) { _activityDelegate = actionDelegate; }

        public EmptyDelegate activityDelegate {
            get {
                return _activityDelegate;
            }
        }

        public override void dispose() {
            base.dispose();
            _activityDelegate = null;
        }
    }
    #endregion Activity Child Classes
}
