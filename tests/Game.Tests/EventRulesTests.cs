using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EventRulesTests
{
	private readonly ITestOutputHelper _out;
	public EventRulesTests(ITestOutputHelper output) { _out = output; }

	private void NewWorld()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "eventtests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		EngineHost.ResourcesRoot = "/tmp/iss6res";
		EngineHost.Logged += s => _out.WriteLine(s);
	}

	[Fact]
	public void Scratch()
	{
		NewWorld();
		BaseGame.slotIndex = 0;
		GameObject starter = new GameObject("DtrapStarter");
		DtrapMain main = starter.AddComponent<DtrapMain>();
		EngineHost.RunFrames(3);
		Assert.NotNull(main.getManager());
	}
}
