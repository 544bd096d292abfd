using System.Threading.Channels;

namespace IdentitySuite.Core.Services;

/// <summary>
/// The queue between <see cref="AuditService"/>, which writes audit events, and <see cref="AuditBackgroundWorker"/>, which stores them.
/// </summary>
public sealed class AuditChannel
{
    private readonly Channel<object> channel = Channel.CreateUnbounded<object>(new UnboundedChannelOptions { SingleReader = true });

    public ChannelWriter<object> Writer => channel.Writer;

    public ChannelReader<object> Reader => channel.Reader;
}
