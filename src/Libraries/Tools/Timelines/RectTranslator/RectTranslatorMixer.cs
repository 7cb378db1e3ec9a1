/*
 * Serializable playable behaviour with no overrides, so it adds no per-frame work.
 */
using System;
using UnityEngine.Playables;

namespace Rentetor.Tools.Timelines
{
    [Serializable]
    public class RectTranslatorMixer : PlayableBehaviour
    {

    }
}
