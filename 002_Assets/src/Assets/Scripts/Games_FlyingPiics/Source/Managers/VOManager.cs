/*
 * Plays voice-over clips one after another in named queues. The head of each queue's list is the
 * clip that is playing. update, called every frame, drops a head once the sound system no longer
 * reports it as playing, starts the next clip, and removes queues that run empty. VOManager is a
 * lazily created singleton.
 */
using UnityEngine;
using System.Collections.Generic;



public class VOManager {

    // Singleton
    private static VOManager _instance;
    public static VOManager instance {
        get {
            if(_instance == null){
                _instance = new VOManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only queues with at least one pending clip stay in this dictionary, because update and
    /// stopQueue remove a key once its list is cleared.
    /// </summary>
    Dictionary<VO_QUEUE_ID, List<VOData>> _queueDictionary;
    /// <summary>
    /// Reused between frames to collect keys for removal, so the dictionary is not changed while it
    /// is being enumerated.
    /// </summary>
    List<VO_QUEUE_ID> _removeKeyList;

    private VOManager(){
        _queueDictionary = new Dictionary<VO_QUEUE_ID, List<VOData>>();
        _removeKeyList = new List<VO_QUEUE_ID>();
    }

    private struct VOData {
        private SOUND _id;
        private float _volume;
        private WMSoundClip.SoundOverDelegate _onComplete;

        public VOData(SOUND id, float volume, WMSoundClip.SoundOverDelegate onComplete){
            _id = id;
            _volume = volume;
            _onComplete = onComplete;
        }

        public SOUND id {
            get {return _id;}
        }

        public float volume {
            get {return _volume;}
        }

        public WMSoundClip.SoundOverDelegate onComplete {
            get {return _onComplete;}
        }
    }

    public void update(float dt){
        foreach(KeyValuePair<VO_QUEUE_ID, List<VOData>> pair in _queueDictionary){
            // Checks the localized id, because clips are started through
            // ConstantsLocalization.playSound with the unlocalized SOUND.
            if(!SoltaRa.instance.sound.isPlaying(ConstantsLocalization.getLocalizedId(pair.Value[0].id))){
                pair.Value.RemoveAt(0);
                if(pair.Value.Count > 0){
                    // Play the next one!
                    _playVOData(pair.Value[0]);
                }
            }
            // Remove those keys with empty lists
            if(pair.Value.Count == 0){
                _removeKeyList.Add(pair.Key);
            }
        }
        // Remove extra keys
        foreach(VO_QUEUE_ID key in _removeKeyList){
            _queueDictionary[key].Clear();
            _queueDictionary[key] = null;
            _queueDictionary.Remove(key);
        }
        _removeKeyList.Clear();
    }

    //_____________________________________________________ PUBLIC

    public WMSoundClip queueClip(SOUND clip, VO_QUEUE_ID queue = VO_QUEUE_ID.DEFAULT, float volume=1, WMSoundClip.SoundOverDelegate onComplete=null){

        // NONE is rejected with an exception instead of being used as a queue.
        if(queue == VO_QUEUE_ID.NONE){
            throw new UnityException("Don't use VO_QUEUE_ID.NONE. You may have to override a property.");
        }

        VOData data = new VOData(clip, volume, onComplete);

        // The queue is already busy, so the clip waits its turn. Null is returned because no clip
        // has started yet.
        if(_queueDictionary.ContainsKey(queue)){
            _queueDictionary[queue].Add(data);
            // The queue is already playing
            return null;
        }

        _queueDictionary.Add(queue, new List<VOData>());
        _queueDictionary[queue].Add(data);


        // A new queue starts its first clip at once and returns the playing clip.
        return _playVOData(data);
    }

    public void stopQueue(VO_QUEUE_ID queue){

        if(queue == VO_QUEUE_ID.NONE){
            throw new UnityException("Don't use VO_QUEUE_ID.NONE. You may have to override a property.");
        }

        if(_queueDictionary.ContainsKey(queue)){
            if(_queueDictionary[queue].Count > 0){
                // Only the head clip is stopped, since the later clips in the list have not
                // started.
                SoltaRa.instance.sound.stopClip(ConstantsLocalization.getLocalizedId(_queueDictionary[queue][0].id));
            }
            _queueDictionary[queue].Clear();
            _queueDictionary[queue] = null;
            _queueDictionary.Remove(queue);
        }
    }

    /// <summary>
    /// Because stopQueue removes the key, queueClip always starts this clip straight away and
    /// returns a non-null clip from playSound.
    /// </summary>
    public WMSoundClip clearQueueAndPlay(SOUND clip, VO_QUEUE_ID queue = VO_QUEUE_ID.DEFAULT, float volume=1, WMSoundClip.SoundOverDelegate onComplete=null){
        stopQueue(queue);
        return queueClip(clip, queue, volume, onComplete);
    }

    //_____________________________________________________ PRIVATE

    private WMSoundClip _playVOData(VOData voData){
        // The completion callback is attached to the playing clip, so it fires when that clip
        // ends, not when the whole queue ends.
        if(voData.onComplete != null){
            return ConstantsLocalization.playSound(voData.id, voData.volume).onComplete(voData.onComplete);
        }
        return ConstantsLocalization.playSound(voData.id, voData.volume);
    }
}
