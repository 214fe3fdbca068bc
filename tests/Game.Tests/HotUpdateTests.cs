using System.IO;
using UnityEngine;
using Xunit;

public class HotUpdateTests : GameScene
{
	[Fact]
	public void InitDownloadsChangedFilesInsideDataAndRewritesLocalVersion()
	{
		// the server URL fields are never set: the code reads the server's files from the working folder
		string data = Path.Combine(saves, "Data"), server = Path.Combine(saves, "srv"), cwd = Directory.GetCurrentDirectory();
		string versions = "a.txt,2\nb.txt,1\nc.txt,1\n../escape.txt,1\n";
		Directory.CreateDirectory(Path.Combine(data, "Res"));
		Directory.CreateDirectory(Path.Combine(data, "Cfg"));
		Directory.CreateDirectory(server);
		File.WriteAllText(Path.Combine(data, "Res", "version"), "a.txt,1\nb.txt,1\n");
		File.WriteAllText(Path.Combine(data, "Cfg", "version"), versions);
		File.WriteAllText(Path.Combine(server, "version"), versions);
		File.WriteAllText(Path.Combine(server, "a.txt"), "A2");
		File.WriteAllText(Path.Combine(server, "b.txt"), "B1");
		File.WriteAllText(Path.Combine(server, "c.txt"), "C1");
		Directory.SetCurrentDirectory(server);
		new GameObject("HotUpdate").AddComponent<HotUpdateRes>().Init();
		Host.Frames(10);
		Directory.SetCurrentDirectory(cwd);
		Assert.Equal("A2", File.ReadAllText(Path.Combine(data, "a.txt")));
		Assert.Equal("C1", File.ReadAllText(Path.Combine(data, "c.txt")));
		Assert.False(File.Exists(Path.Combine(data, "b.txt")));
		Assert.False(File.Exists(Path.Combine(saves, "escape.txt")));
		Assert.Equal(versions, File.ReadAllText(Path.Combine(data, "Res", "version")));
	}

	[Fact]
	public void FailedDownloadsKeepLocalFilesAndVersion()
	{
		string data = Path.Combine(saves, "Data"), server = Path.Combine(saves, "srv"), cwd = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(data, "Res"));
		Directory.CreateDirectory(Path.Combine(data, "Cfg"));
		Directory.CreateDirectory(server);
		File.WriteAllText(Path.Combine(data, "Res", "version"), "a.txt,1\n");
		File.WriteAllText(Path.Combine(data, "a.txt"), "A1");
		Directory.SetCurrentDirectory(server);
		// no server version file, then one naming a newer a.txt that the server does not hold
		new GameObject("HotUpdate").AddComponent<HotUpdateRes>().Init();
		Host.Frames(10);
		Assert.Equal("a.txt,1\n", File.ReadAllText(Path.Combine(data, "Res", "version")));
		File.WriteAllText(Path.Combine(server, "version"), "a.txt,2\n");
		new GameObject("HotUpdate").AddComponent<HotUpdateRes>().Init();
		Host.Frames(10);
		Directory.SetCurrentDirectory(cwd);
		Assert.Equal("A1", File.ReadAllText(Path.Combine(data, "a.txt")));
		Assert.Equal("a.txt,1\n", File.ReadAllText(Path.Combine(data, "Res", "version")));
	}
}
