/*
 * Tests the Bluetooth client and listener against device and client announcements fed in through
 * StandIn.idlStubInput. The client test discovers two announced devices, checks that only the
 * matching PIN connects, and expects bytes written to its stream to read back unchanged. The
 * listener test stores settings through Configuration and checks that a listener reads them. It
 * then changes them through the listener and checks that a second listener sees the change.
 * Finally it accepts a client and watches its connection end.
 */
using System;
using System.IO;
using MelteVan;
using Xunit;

public class BluetoothTests
{
    [Fact]
    public void ClientDiscoversConnectsAndStreamsToADevice()
    {
        StandIn.idlStubInput("bt device Label-Printer 00:11:22:33:44:55");
        // The trailing value on this line is not part of the address, as the name list shows. It
        // is the PIN that the later Connect must match.
        StandIn.idlStubInput("bt device Scanner 66:77:88:99:AA:BB 1234");
        using Communication.BluetoothClient client = new Communication.BluetoothClient();

        BluetoothDeviceInfo[] devices = client.DiscoverDevices(5, 10);

        Assert.Equal(new[] { "Label-Printer 00:11:22:33:44:55", "Scanner 66:77:88:99:AA:BB" },
            Array.ConvertAll(devices, device => device.DeviceName + " " + device.DeviceAddress));
        // A wrong PIN does not throw; Connected simply stays false.
        client.Connect(devices[1], "0000");
        Assert.False(client.Connected);
        client.Connect(devices[1], "1234");
        Assert.True(client.Connected);

        FileStream stream = client.GetStream();
        stream.Write(new byte[] { 0x10, 0x00, 0xff }, 0, 3);
        stream.Flush();
        byte[] received = new byte[3];
        int length = 0;
        // Read may return fewer bytes than asked for, so the loop adds up the counts until all
        // three echoed bytes are in.
        while (length < received.Length)
        {
            length += stream.Read(received, length, received.Length - length);
        }
        Assert.Equal(new byte[] { 0x10, 0x00, 0xff }, received);
        client.Close();
        Assert.False(client.Connected);
        // A null device throws ArgumentNullException even on a closed client.
        Assert.Throws<ArgumentNullException>(() => client.Connect(null, "1234"));
    }

    [Fact]
    public void ListenerKeepsItsSettingsInFlashAndAcceptsWaitingClients()
    {
        // The settings are written and the Configuration is disposed before the listener is
        // created, so the listener must read them at construction. "Disable" comes back as false
        // and "Enable" as true.
        using (Configuration configuration = new Configuration())
        {
            configuration.SetParameter("Communications,Bluetooth,Device Name", "Dock");
            configuration.SetParameter("Communications,Bluetooth,Passkey", "4321");
            configuration.SetParameter("Communications,Bluetooth,Discover", "Disable");
            configuration.SetParameter("Communications,Bluetooth,Reserve", "Enable");
            configuration.SetParameter("Communications,Bluetooth,Security", "Authentication");
        }
        using (Communication.BluetoothListener listener = new Communication.BluetoothListener())
        {
            Assert.Equal("Dock", listener.DeviceName);
            Assert.Equal("4321", listener.Passkey);
            Assert.False(listener.Discover);
            Assert.True(listener.Reserve);
            Assert.Equal(BluetoothSecurity.Authentication, listener.Security);
            listener.DeviceName = "Counter";
            listener.Passkey = "1111";
            listener.Discover = true;
            listener.Reserve = false;
            listener.Security = BluetoothSecurity.AuthenticationEncrypt;
        }

        using Communication.BluetoothListener next = new Communication.BluetoothListener();
        Assert.Equal("Counter", next.DeviceName);
        Assert.Equal("1111", next.Passkey);
        Assert.True(next.Discover);
        Assert.False(next.Reserve);
        Assert.Equal(BluetoothSecurity.AuthenticationEncrypt, next.Security);

        Assert.False(next.Pending());
        StandIn.idlStubInput("bt client");
        Assert.True(next.Pending());
        Communication.BluetoothClient client = next.AcceptBluetoothClient();
        Assert.True(client.Connected);
        string path = client.GetStream().Name;
        // The text after "/dev/ttyBT" in the stream's path names the device to close; a path
        // ending in 3 gives "bt close 3". The close then turns Connected false without any call on
        // the client.
        StandIn.idlStubInput("bt close " + path.Substring("/dev/ttyBT".Length));
        Assert.False(client.Connected);
        // With no client waiting, the accept returns null instead of throwing.
        Assert.Null(next.AcceptBluetoothClient());
        client.Dispose();
    }
}
