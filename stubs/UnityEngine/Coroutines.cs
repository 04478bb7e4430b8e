// Stands in for Unity's coroutine waits: WaitForEndOfFrame, WaitForSecondsRealtime (on the frame
// clock) and WaitUntil. Host steps each coroutine once a frame while its wait holds it no longer.
using System;

namespace UnityEngine
{
    public class WaitForEndOfFrame
    {
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;

        public WaitForSecondsRealtime(float time) => until = Host.time + time;

        public override bool keepWaiting => Host.time < until;
    }

    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;

        public override bool keepWaiting => !predicate();
    }
}
