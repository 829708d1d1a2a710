// Stand-in for Unity's UnityEngine.Video.VideoPlayer: play state only, nothing is decoded.
namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane }

    public sealed class VideoPlayer : Behaviour
    {
        public VideoRenderMode renderMode = VideoRenderMode.CameraFarPlane;
        [EngineLink] bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }
        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }
}
