/*
 * Plays named ranges of one shared frame array over game time and reports which element to show.
 * Each AnimationInfo gives a start index, an end index, a frame rate and a loop flag. Play or
 * Play(name) selects a range and rewinds it. Each Update call then advances a fractional frame
 * counter by the rate times the elapsed seconds. The properties expose the current element, the
 * previous element and the fraction between them for blending.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Zider.Animation
{
    public sealed class AnimationSet<FrameType>
    {
        /// <summary>
        /// Animations by name. AddAnimation ignores a name that is already present, so the first
        /// definition of a name, "Default" included, is the one kept.
        /// </summary>
        Dictionary<string, AnimationInfo> animations = new Dictionary<string, AnimationInfo>();
        AnimationInfo currentAnimationInfo = null;
        FrameType[] frames = null;
        /// <summary>
        /// Progress through the current range in frames, counted from StartFrame rather than from
        /// the start of the array; its fractional part is BlendRatio.
        /// </summary>
        public float frame = 0;
        private int lastFrameIndex = 0;
        /// <summary>
        /// Absolute index into frames (StartFrame plus the whole part of frame), which CurrentFrame
        /// reads.
        /// </summary>
        private int currentFrameIndex = 0;
        public bool animating = false;
        /// <summary>
        /// Set only when a non-looping animation reaches its end; Play and Stop clear it again.
        /// </summary>
        public bool animationFinished = false;

        public AnimationSet(params FrameType[] frames)
        {
            this.frames = frames;
            // Every set starts with a "Default" animation spanning the whole array, from index 0
            // to the last element. It is made current at once, so Update and CurrentFrame work
            // before any Play call.
            AddAnimation("Default", new AnimationInfo(0, frames.Length - 1, 15, true));
            currentAnimationInfo = animations["Default"];
        }

        public void AddAnimation(string name, AnimationInfo info)
        {
            if (animations.ContainsKey(name)) return;
            animations.Add(name, info);
        }

        public void Play()
        {
            currentFrameIndex = currentAnimationInfo.StartFrame;
            frame = 0;
            animationFinished = false;
            // Only a range of more than one frame turns animating on; a single-frame range has
            // nothing to advance.
            if (currentAnimationInfo.StartFrame != currentAnimationInfo.EndFrame) animating = true;
        }

        public void Play(string name)
        {
            // An unknown name is ignored, so the current animation keeps its position and state.
            if (!animations.ContainsKey(name)) return;
            currentAnimationInfo = animations[name];
            Play();
        }

        public void Pause()
        {
            animating = false;
        }

        public void Resume()
        {
            // Resume leaves frame and the current index as they were, so playback continues where
            // Pause left it.
            if (currentAnimationInfo.StartFrame != currentAnimationInfo.EndFrame) animating = true;
        }

        public void Stop()
        {
            currentFrameIndex = currentAnimationInfo.StartFrame;
            frame = 0;
            animating = false;
            animationFinished = false;
        }

        public void Update(GameTime gameTime)
        {
            if (!animating || currentAnimationInfo == null) return;

            // For example, a rate of 15 and a 60 Hz step of about 0.0167 s add 0.25, so the shown
            // index changes every fourth Update.
            frame += currentAnimationInfo.FrameRate * (float)gameTime.ElapsedGameTime.TotalSeconds;
            int length = (currentAnimationInfo.EndFrame - currentAnimationInfo.StartFrame) + 1;
            // A looping animation wraps to the remainder after dividing by the range length, so
            // even a step of several ranges stays inside it. For example, with a length of 4, 4.5
            // and 8.5 become 0.5. A non-looping animation stops at EndFrame and reports that it has
            // finished.
            if ((int)frame >= length)
            {
                if (!currentAnimationInfo.Loops)
                {
                    // Holding at length - 1 keeps the index on EndFrame. For example, StartFrame 2
                    // and EndFrame 5 give length 4, so frame becomes 3 and the index 5.
                    frame = length - 1;
                    animating = false;
                    animationFinished = true;
                }
                else frame %= length;
            }

            // frame counts from StartFrame. lastFrameIndex changes only when the whole-number
            // frame changes, so it always holds the previously shown frame.
            if (currentAnimationInfo.StartFrame + (int)frame != currentFrameIndex)
            {
                lastFrameIndex = currentFrameIndex;
                currentFrameIndex = currentAnimationInfo.StartFrame + (int)frame;
            }
        }

        public FrameType[] Frames
        {
            get
            {
                return frames;
            }
        }

        public AnimationInfo CurrentAnimationInfo
        {
            get
            {
                return currentAnimationInfo;
            }
        }

        public bool AnimationFinished
        {
            get
            {
                return animationFinished;
            }
        }

        public FrameType CurrentFrame
        {
            get
            {
                // The index is into the whole array, so an animation whose range reaches past the
                // array's end fails here.
                return frames[currentFrameIndex];
            }
        }

        public int CurrentFrameIndex
        {
            get
            {
                return currentFrameIndex;
            }
        }

        public FrameType LastFrame
        {
            get
            {
                return frames[lastFrameIndex];
            }
        }

        public int LastFrameIndex
        {
            get
            {
                return lastFrameIndex;
            }
        }

        public float BlendRatio
        {
            get
            {
                // Fraction of the way from the current element to the next, from 0 up to but not
                // including 1. For example, frame 2.75 gives 0.75, and a finished non-looping
                // animation gives 0.
                return frame - (int)frame;
            }
        }
    }
}
