/*
 * Exercises a static, string-keyed event bus: Messenger for parameterless callbacks, Messenger<T>
 * for one argument, and MessengerInternal exceptions for misuse. Each test uses its own event
 * names. A last check covers CommonTypesUtil.StatusIsSuccess.
 */
using GooglePlayGames.BasicApi;
using Xunit;

public class MessengerTests : TestBase
{
	// Every listener gets the broadcast, a removed one doesn't; Messenger<T> passes its argument.
	[Fact]
	public void ListenersGetBroadcastsUntilRemoved()
	{
		int a = 0, b = 0, got = 0;
		Callback one = () => a++, two = () => b++;
		Messenger.AddListener("t.plain", one);
		Messenger.AddListener("t.plain", two);
		Messenger.Broadcast("t.plain");
		Messenger.RemoveListener("t.plain", one);
		Messenger.Broadcast("t.plain");
		Assert.Equal(1, a);
		Assert.Equal(2, b);
		Messenger<int>.AddListener("t.arg", x => got = x);
		Messenger<int>.Broadcast("t.arg", 7);
		Assert.Equal(7, got);
	}

	// The modes and signature checks of MessengerInternal.
	[Fact]
	public void ModesAndSignaturesAreEnforced()
	{
		// In the default mode, broadcasting an event with no listeners is allowed.
		Messenger.Broadcast("t.none");
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("t.none", MessengerMode.REQUIRE_LISTENER));
		Callback one = () => { };
		Messenger.AddListener("t.gone", one);
		Messenger.RemoveListener("t.gone", one);
		// An event whose last listener was removed still broadcasts without error, yet removing
		// that listener again throws.
		Messenger.Broadcast("t.gone");
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.RemoveListener("t.gone", one));
		// Once an event is bound to a parameterless Callback, adding an int listener or
		// broadcasting a string both fail. The broadcast error names the event.
		Messenger.AddListener("t.sig", one);
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger<int>.AddListener("t.sig", x => { }));
		var e = Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger<string>.Broadcast("t.sig", "x"));
		Assert.Contains("t.sig", e.Message);
	}

	// Only the positive statuses are success.
	[Theory]
	[InlineData(ResponseStatus.Success, true)]
	[InlineData(ResponseStatus.Timeout, false)]
	[InlineData((ResponseStatus)0, false)]
	public void StatusIsSuccessOnlyWhenPositive(ResponseStatus status, bool success)
	{
		Assert.Equal(success, CommonTypesUtil.StatusIsSuccess(status));
	}
}
