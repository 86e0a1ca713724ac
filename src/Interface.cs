/*
 * Callback delegates: one takes a finished WWW request, one takes nothing.
 */
using UnityEngine;
public delegate void NMRequestCallback(WWW www);
public delegate void OnEndCallback();
