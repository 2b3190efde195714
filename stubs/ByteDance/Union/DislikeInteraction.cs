// Stand-in for the two types of the ByteDance ad SDK that AdDislike calls: called members only.
namespace ByteDance.Union
{
    public interface IDislikeInteractionListener
    {
    }

    /// <summary>Wraps the listener for the Java side, which calls back through it.</summary>
    public sealed class DislikeInteractionCallback
    {
        public IDislikeInteractionListener Listener { get; }
        public DislikeInteractionCallback(IDislikeInteractionListener listener) { Listener = listener; }
        public override string ToString() => "DislikeInteractionCallback(" + Listener + ")";
    }
}
