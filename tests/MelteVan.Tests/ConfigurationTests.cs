using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using MelteVan;
using Xunit;

public class ConfigurationTests
{
    [Fact]
    public void StoredParametersAreReadBackByAnotherConfiguration()
    {
        using (Configuration writer = new Configuration())
        {
            writer.SetParameter("Test,Job1,Text", "label stock");
            writer.SetParameter("Test,Job1,Number", 42);
        }

        using (Configuration reader = new Configuration())
        {
            Assert.Equal("label stock", reader.GetParameter("Test,Job1,Text"));
            Assert.Equal("42", reader.GetParameter("Test,Job1,Number"));
            Assert.Throws<PrinterException>(() => reader.GetParameter("Test,Job1,Missing"));
        }
    }

    [Fact]
    public void AFileWrittenFromFlashIsReadBackIntoFlash()
    {
        string path = Path.GetTempFileName();
        using (Configuration configuration = new Configuration())
        {
            configuration.SetParameter("Test,Job2,Speed", "4");
            configuration.WriteFile(path);

            string[] lines = File.ReadAllLines(path);
            int index = Array.IndexOf(lines, "Test,Job2,Speed=4");
            Assert.True(index >= 0);
            lines[index] = "Test,Job2,Speed=6=fast";
            File.WriteAllLines(path, lines);

            configuration.ReadFile(path);
            Assert.Equal("6=fast", configuration.GetParameter("Test,Job2,Speed"));
            Assert.Throws<PrinterException>(() => configuration.ReadFile(path + ".missing"));
        }
        File.Delete(path);
    }

    [Fact]
    public async Task UpdatedReportsParametersSetElsewhereUntilTheHandlerIsRemoved()
    {
        BlockingCollection<string> names = new BlockingCollection<string>();
        BlockingCollection<string> otherNames = new BlockingCollection<string>();
        Configuration.ConfigurationEventHandler handler = (sender, e) => names.Add(e.ParameterName);
        Configuration.ConfigurationEventHandler other = (sender, e) => otherNames.Add(e.ParameterName);
        Configuration listener = new Configuration();
        Configuration writer = new Configuration();

        listener.Updated += handler;
        listener.Updated += other;
        writer.SetParameter("Test,Job3,Darkness", 10);
        Assert.True(names.TryTake(out string name, 5000));
        Assert.Equal("Test,Job3,Darkness", name);
        Assert.True(otherNames.TryTake(out name, 5000));

        listener.Updated -= other;
        writer.SetParameter("Test,Job3,Darkness", 11);
        Assert.True(names.TryTake(out name, 5000));
        Assert.False(otherNames.TryTake(out name, 300));

        listener.Updated -= handler;
        writer.SetParameter("Test,Job3,Darkness", 12);
        Assert.False(names.TryTake(out name, 300));

        listener.Updated += handler;
        writer.SetParameter("Test,Job3,Darkness", 13);
        Assert.True(names.TryTake(out name, 5000));
        listener.Updated -= handler;

        Configuration disposed = new Configuration();
        disposed.Updated += handler;
        Task disposing = Task.Run(() => disposed.Dispose());
        Assert.Same(disposing, await Task.WhenAny(disposing, Task.Delay(5000)));
        writer.Dispose();
        listener.Dispose();
    }
}
