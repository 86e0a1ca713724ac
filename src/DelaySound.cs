/*
 * Plays sounds after a delay. Add queues a sound index and a time in seconds in a static list.
 * Each DelaySoundPlayer counts every entry down by frame time and plays it once its time reaches
 * zero or less.
 */
using System.Collections.Generic;
using UnityEngine;

public class DelaySound
{
    public CM_SOUND _index;
    public float _time;

    public DelaySound(CM_SOUND index, float time)
    {
        _index = index;
        _time = time;
    }
}

public class DelaySoundPlayer : MonoBehaviour
{
    private static List<DelaySound> _delaySounds = new List<DelaySound>();
    private List<DelaySound> _removedDelaySounds = new List<DelaySound>();

	void Start ()
    {
        if(BaseGame.sound == null)
        {
            BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
        }
	}
	
	void Update ()
    {
        if (_delaySounds.Count == 0) return;

        float deltaTime = Time.deltaTime;

	    for (int i=0; i<_delaySounds.Count; ++i)
        {
            DelaySound ds = _delaySounds[i];

            ds._time -= deltaTime;

            if (ds._time <= 0)
            {
                BaseGame.sound.Play_OneShot(ds._index);
                // Expired entries are collected and removed after the loop, because removing them
                // inside the index loop would skip the entry that follows.
                _removedDelaySounds.Add(ds);
            }
        }

        for (int i = 0; i < _removedDelaySounds.Count; ++i)
        {
            _delaySounds.Remove(_removedDelaySounds[i]);
        }

        _removedDelaySounds.Clear();
	}

    public static void Add(CM_SOUND index, float delayTime)
    {
        _delaySounds.Add(new DelaySound(index, delayTime));
    }
}
