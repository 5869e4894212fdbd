/*
 * Checks the static Messenger: a listener gets broadcasts only while registered, and a listener
 * whose signature differs from one already registered for that message is refused.
 */
using System;
using Xunit;

public class MessengerTests
{
    /// <summary>
    /// Two broadcasts of 5 add up to only 5, so the broadcast after RemoveListener reached nothing.
    /// </summary>
    [Fact]
    public void BroadcastReachesEachListenerUntilRemoved()
    {
        int got = 0;
        Callback<int> listener = v => got += v;
        Messenger<int>.AddListener(Messages.DAMAGE_ENEMIES, listener);
        Messenger<int>.Broadcast(Messages.DAMAGE_ENEMIES, 5);
        Messenger<int>.RemoveListener(Messages.DAMAGE_ENEMIES, listener);
        Messenger<int>.Broadcast(Messages.DAMAGE_ENEMIES, 5);
        Assert.Equal(5, got);
    }

    /// <summary>
    /// The finally block removes the int listener even if the assert fails, so the static registry
    /// does not carry it into other tests.
    /// </summary>
    [Fact]
    public void ListenerOfAnotherSignatureIsRefused()
    {
        Callback<int> listener = v => { };
        Messenger<int>.AddListener(Messages.DAMAGE_ENEMIES, listener);
        try
        {
            Assert.ThrowsAny<Exception>(() => Messenger.AddListener(Messages.DAMAGE_ENEMIES, () => { }));
        }
        finally
        {
            Messenger<int>.RemoveListener(Messages.DAMAGE_ENEMIES, listener);
        }
    }
}
