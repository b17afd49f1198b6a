/*
 * Checks Director's queue with real frames; test parallelization is switched off for the assembly
 * because Engine and Director are driven through static calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DirectorTests
{
	static void Frame(float dt = 0.1f)
	{
		Engine.Step(dt);
		Director.Update();
	}

	[Fact]
	public void RunsItemsInOrderWaitingTheQueuedSecondsAndHoldingAScriptEvent()
	{
		Engine.Reset();
		Director.Cancel();
		var done = new List<string>();
		bool open = false;
		Director.Enqueue(
			new System.Action(() => done.Add("first")),
			0.5f,
			ScriptEvent.Do(() => done.Add("second")).Until(() => open),
			new System.Action(() => done.Add("third")));

		Frame();
		Assert.Equal(new[] { "first" }, done);
		Assert.True(Director.BlockControl);
		for (int i = 0; i < 4; i++) Frame();
		Assert.Equal(new[] { "first" }, done);
		// The four 0.1 s frames give 0.4 s, short of the 0.5 s wait; this 0.2 s frame takes it to
		// 0.6 s and runs the ScriptEvent's action at once.
		Frame(0.2f);
		Assert.Equal(new[] { "first", "second" }, done);
		Frame();
		Frame();
		Assert.Equal(new[] { "first", "second" }, done);
		open = true;
		Frame();
		Frame();
		Assert.Equal(new[] { "first", "second", "third" }, done);
		Assert.Equal(0, Director.Count);
	}
}
