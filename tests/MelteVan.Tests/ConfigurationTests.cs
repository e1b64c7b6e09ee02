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
            writer.SetParameter("Test,Parameters,Text", "label stock");
            writer.SetParameter("Test,Parameters,Number", 42);
        }

        using (Configuration reader = new Configuration())
        {
            Assert.Equal("label stock", reader.GetParameter("Test,Parameters,Text"));
            // Numbers are stored as text and come back as "42".
            Assert.Equal("42", reader.GetParameter("Test,Parameters,Number"));
            Assert.Throws<PrinterException>(() => reader.GetParameter("Test,Parameters,Missing"));
        }
    }

    [Fact]
    public void AFileWrittenFromFlashIsReadBackIntoFlash()
    {
        string path = Path.GetTempFileName();
        using (Configuration configuration = new Configuration())
        {
            configuration.SetParameter("Test,Files,Speed", "4");
            configuration.WriteFile(path);

            string[] lines = File.ReadAllLines(path);
            int index = Array.IndexOf(lines, "Test,Files,Speed=4");
            Assert.True(index >= 0);
            // Only the first '=' separates name from value, so "Speed=6=fast" must read back as
            // "6=fast".
            lines[index] = "Test,Files,Speed=6=fast";
            File.WriteAllLines(path, lines);

            configuration.ReadFile(path);
            Assert.Equal("6=fast", configuration.GetParameter("Test,Files,Speed"));
            Assert.Throws<PrinterException>(() => configuration.ReadFile(path + ".missing"));
        }
        File.Delete(path);
    }

    [Fact]
    public async Task UpdatedReportsParametersSetElsewhereUntilTheHandlerIsRemoved()
    {
        BlockingCollection<string> names = new BlockingCollection<string>();
        BlockingCollection<string> otherNames = new BlockingCollection<string>();
        // Updated is raised from the native callback thread, so the handlers hand names over
        // through BlockingCollection and the test waits with timeouts.
        Configuration.ConfigurationEventHandler handler = (sender, e) => names.Add(e.ParameterName);
        Configuration.ConfigurationEventHandler other = (sender, e) => otherNames.Add(e.ParameterName);
        Configuration listener = new Configuration();
        Configuration writer = new Configuration();

        listener.Updated += handler;
        listener.Updated += other;
        // The change is made through a different instance, so listener must hear about changes it
        // did not make itself.
        writer.SetParameter("Test,Updates,Darkness", 10);
        Assert.True(names.TryTake(out string name, 5000));
        Assert.Equal("Test,Updates,Darkness", name);
        Assert.True(otherNames.TryTake(out name, 5000));

        listener.Updated -= other;
        writer.SetParameter("Test,Updates,Darkness", 11);
        Assert.True(names.TryTake(out name, 5000));
        // The short timeout only checks for absence. Removing one handler must leave the other
        // still attached.
        Assert.False(otherNames.TryTake(out name, 300));

        listener.Updated -= handler;
        writer.SetParameter("Test,Updates,Darkness", 12);
        Assert.False(names.TryTake(out name, 300));

        // Adding a handler again after all were removed must register with the library again.
        listener.Updated += handler;
        writer.SetParameter("Test,Updates,Darkness", 13);
        Assert.True(names.TryTake(out name, 5000));
        listener.Updated -= handler;

        // Disposing with a handler still attached must finish within five seconds instead of
        // hanging while it unregisters.
        Configuration disposed = new Configuration();
        disposed.Updated += handler;
        Task disposing = Task.Run(() => disposed.Dispose());
        Assert.Same(disposing, await Task.WhenAny(disposing, Task.Delay(5000)));
        writer.Dispose();
        listener.Dispose();
    }
}
