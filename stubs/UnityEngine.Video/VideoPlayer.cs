// Stand-in for Unity's UnityEngine.Video.VideoPlayer: play state only, nothing is decoded.
namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    public sealed class VideoPlayer : Behaviour
    {
        public VideoRenderMode renderMode = VideoRenderMode.CameraFarPlane;
        public string url = "";
        [EngineLink] bool m_Playing, m_Paused;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public void Play() { m_Playing = true; m_Paused = false; }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void Stop() { m_Playing = false; m_Paused = false; }
    }
}
