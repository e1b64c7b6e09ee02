/*
 * Tests the serial, TCP, USB host, USB device, industrial and autohunt classes of the
 * Communication namespace. Serial settings come from configuration parameters written beforehand.
 * The USB ports are opened on temporary files, so writing and then rewinding through
 * WriteAndReadBack gets the same bytes back. TCP runs over loopback, and autohunt is fed
 * MemoryStreams so that the stream it picks can be checked.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using MelteVan;
using Xunit;

public class CommunicationTests
{
    /// <summary>
    /// Writes the bytes through the stream, reads them back from its start and closes it.
    /// </summary>
    private static byte[] WriteAndReadBack(Stream stream, byte[] bytes)
    {
        stream.Write(bytes, 0, bytes.Length);
        stream.Flush();
        // Rewinding needs a seekable stream. The file-backed ports used here allow it, and a
        // single Read is expected to return every byte.
        stream.Position = 0;
        byte[] read = new byte[bytes.Length];
        Assert.Equal(bytes.Length, stream.Read(read, 0, read.Length));
        return read;
    }

    [Fact]
    public void SerialPortTakesItsSettingsFromFlash()
    {
        using (Configuration configuration = new Configuration())
        {
            configuration.SetParameter("Communications,Serial,COM2,Baud Rate", 19200);
            configuration.SetParameter("Communications,Serial,COM2,Data Bits", 7);
            configuration.SetParameter("Communications,Serial,COM2,Parity", "Even");
            configuration.SetParameter("Communications,Serial,COM2,Stop Bits", "2");
            // Hardware flow control and XON/XOFF enabled together come back as
            // Handshake.RequestToSendXOnXOff, and "2" stop bits come back as StopBits.Two.
            configuration.SetParameter("Communications,Serial,COM2,Flow Control,Hardware", "Enable");
            configuration.SetParameter("Communications,Serial,COM2,Flow Control,XON/XOFF To", "Enable");
        }
        using (Communication.SerialPort port = new Communication.SerialPort("/dev/ttyS1"))
        {
            Assert.Equal(19200, port.BaudRate);
            Assert.Equal(7, port.DataBits);
            Assert.Equal(Parity.Even, port.Parity);
            Assert.Equal(StopBits.Two, port.StopBits);
            Assert.Equal(Handshake.RequestToSendXOnXOff, port.Handshake);
        }

        using (Configuration configuration = new Configuration())
        {
            // Only the baud rate is made invalid, yet the test expects every setting back at its
            // default (9600, 8 data bits, no parity, no handshake), so one bad value drops all of
            // them.
            configuration.SetParameter("Communications,Serial,COM2,Baud Rate", "fast");
        }
        using (Communication.SerialPort port = new Communication.SerialPort("/dev/ttyS1"))
        {
            Assert.Equal(9600, port.BaudRate);
            Assert.Equal(8, port.DataBits);
            Assert.Equal(Parity.None, port.Parity);
            Assert.Equal(Handshake.None, port.Handshake);
        }
        // Assert.All also passes when no ports are found.
        Assert.All(Communication.SerialPort.GetPortNames(), name => Assert.StartsWith("/dev/ttyS", name));
    }

    [Fact]
    public void TcpListenerAcceptsATcpClientAndBytesCrossBothWays()
    {
        // Port 0 lets the system choose a free port, which is read back from LocalEndpoint after
        // Start.
        Communication.TcpListener listener = new Communication.TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // The client connects before AcceptTcpClient runs; the pending connection waits in the
        // listener's queue until it is accepted.
        Communication.TcpClient client = new Communication.TcpClient("localhost", port);
        System.Net.Sockets.TcpClient accepted = listener.AcceptTcpClient();
        byte[] buffer = new byte[3];

        client.GetStream().Write(new byte[] { 1, 2, 3 }, 0, 3);
        Assert.Equal(3, accepted.GetStream().Read(buffer, 0, 3));
        Assert.Equal(new byte[] { 1, 2, 3 }, buffer);
        accepted.GetStream().Write(new byte[] { 4, 5 }, 0, 2);
        // Only two bytes arrive although the buffer holds three, so just the first two are
        // compared; the third still holds 3 from the earlier read.
        Assert.Equal(2, client.GetStream().Read(buffer, 0, 3));
        Assert.Equal(new byte[] { 4, 5 }, buffer[..2]);

        accepted.Dispose();
        client.Dispose();
        Assert.False(client.Connected);
        listener.Dispose();
        // Once disposed, the listener refuses to accept and throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => listener.AcceptTcpClient());
    }

    [Fact]
    public void USBHostHasTheHIDNameOfItsPortAndStreamsThroughIt()
    {
        string path = Path.GetTempFileName();
        // The HID name is the rest of the line after the path, spaces included.
        StandIn.idlStubInput("usb " + path + " Barcode Scanner");
        using (Communication.USBHost host = new Communication.USBHost(path))
        {
            Assert.Equal("Barcode Scanner", host.HIDName);
            host.Open();
            Assert.True(host.IsOpen);
            Assert.Equal(new byte[] { 7, 8, 9 }, WriteAndReadBack(host.GetStream(), new byte[] { 7, 8, 9 }));
            host.Close();
            Assert.False(host.IsOpen);
        }
        // A path with no announced name makes the constructor throw PrinterException.
        Assert.Throws<PrinterException>(() => new Communication.USBHost(path + ".unknown"));
        // Host port names exclude the "/dev/ttyUSBD" prefix that USB device ports use.
        Assert.All(Communication.USBHost.GetPortNames(), name =>
            Assert.True(name.StartsWith("/dev/ttyUSB") && !name.StartsWith("/dev/ttyUSBD")));
        File.Delete(path);
    }

    [Fact]
    public void USBDeviceStreamsThroughItsPort()
    {
        string path = Path.GetTempFileName();
        using (Communication.USBDevice device = new Communication.USBDevice(path))
        {
            device.Open();
            Assert.True(device.IsOpen);
            Assert.Equal(new byte[] { 1, 0, 255 }, WriteAndReadBack(device.GetStream(), new byte[] { 1, 0, 255 }));
            device.Close();
            Assert.False(device.IsOpen);
        }
        Assert.All(Communication.USBDevice.GetPortNames(), name => Assert.StartsWith("/dev/ttyUSBD", name));
        File.Delete(path);
    }

    [Fact]
    public void IndustrialPortsKeepTheirSignal()
    {
        using Communication.IndustrialInterface industrial = new Communication.IndustrialInterface();
        industrial.SetPort(2, true);
        Assert.True(industrial.GetPort(2));
        industrial.SetPort(2, false);
        Assert.False(industrial.GetPort(2));
        // Ports 99 and 0 are refused with PrinterException, while port 2 keeps the signal it was
        // given.
        Assert.Throws<PrinterException>(() => industrial.SetPort(99, true));
        Assert.Throws<PrinterException>(() => industrial.GetPort(0));
    }

    [Fact]
    public void AutohuntReadsFromTheStreamWithDataAndWritesToIt()
    {
        using UI.LED dataLed = new UI.LED(LEDId.Data);
        using Communication.Autohunt autohunt = new Communication.Autohunt();
        MemoryStream empty = new MemoryStream();
        MemoryStream data = new MemoryStream();
        data.Write(new byte[] { 1, 2, 3 }, 0, 3);
        data.Position = 0;
        byte[] buffer = new byte[8];
        autohunt.SwitchTimeout = 20;
        // The LED is switched off first, so seeing it on afterwards shows that the read turned it
        // on.
        dataLed.State = LEDState.Off;

        // With no streams added, Read returns 0 instead of throwing.
        Assert.Equal(0, autohunt.Read(buffer, 0, buffer.Length));
        autohunt.AddStream(empty);
        autohunt.AddStream(data);
        // Autohunt skips the empty stream and reads all three bytes from the one that has data,
        // which then becomes SelectedStream.
        Assert.Equal(3, autohunt.Read(buffer, 0, buffer.Length));
        Assert.Same(data, autohunt.SelectedStream);
        Assert.Equal(LEDState.On, dataLed.State);
        Assert.Equal(1, autohunt.Write(new byte[] { 9 }, 0, 1));
        // The write lands at the selected stream's position after the three bytes read, so its
        // contents become 1, 2, 3, 9.
        Assert.Equal(new byte[] { 1, 2, 3, 9 }, data.ToArray());

        autohunt.RemoveStream(data);
        // Removing the selected stream clears the selection, after which reads and writes both
        // return 0.
        Assert.Null(autohunt.SelectedStream);
        Assert.Equal(0, autohunt.Write(new byte[] { 9 }, 0, 1));
        Assert.Equal(0, autohunt.Read(buffer, 0, buffer.Length));
    }
}
