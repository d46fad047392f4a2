/*
 * Describes one animation clip as a start frame, an end frame, a frame rate and a looping flag,
 * all fixed at construction and exposed only through read-only properties.
 */
namespace Zider.Animation
{
    /* contains animation info */
    public sealed class AnimationInfo
    {
        /// <summary>
        /// These initial values are always overwritten, since the only constructor sets every
        /// field.
        /// </summary>
        int startFrame = 0;
        int endFrame = 0;
        float frameRate = 15.0f;
        bool loops = false;

        public AnimationInfo(int startFrame, int endFrame, float frameRate, bool loops)
        {
            this.startFrame = startFrame;
            this.endFrame = endFrame;
            this.frameRate = frameRate;
            this.loops = loops;
        }

        /* read only properties */
        public int StartFrame { get { return startFrame; } }
        public int EndFrame { get { return endFrame; } }
        public float FrameRate { get { return frameRate; } }
        public bool Loops { get { return loops; } }
    }
}
