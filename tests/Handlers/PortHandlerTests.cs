/*
 * Tests the port handlers. TextWriter appends one formatted line per message to a file, and
 * SerialPort writes a message's bytes to an output port. Message builds a PortMessage for COM3
 * with number 7. The serial test starts a script that makes a pseudo-terminal pair, reads the
 * bytes back from the peer end and kills the script's processes in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using ClassFactoryNamespace;
using EZEventHandler.Handlers;
using Xunit;

namespace Tests.Handlers
{
    public class PortHandlerTests
    {
        static PortMessage Message(string text, bool replace)
        {
            // ReplaceSpecialChars decides whether control characters are written as visible
            // tokens.
            return new PortMessage { PortName = "COM3", MsgNumber = 7, ReceivedOn = DateTime.Now, MessageData = Encoding.ASCII.GetBytes(text), ReplaceSpecialChars = replace };
        }

        [Fact]
        public void TextWriter_AppendsOneLinePerMessage_WithSpecialCharsReplacedWhenAsked()
        {
            string file = Path.Combine(TestHost.NewTempDir(), "com3.log");
            IFEHPortAction writer = (IFEHPortAction)HandlerXml.Create("<Port Class=\"TextWriter\" FileName=\"" + file + "\" />");
            int ended = 0;
            writer.OnEndOfHandling += () => ended++;

            writer.message = Message("W=12\u0002\r\n", true);
            writer.ProcessMessage();
            writer.message = Message("W=13", false);
            writer.ProcessMessage();

            // The end event fires once per message.
            Assert.Equal(2, ended);
            Assert.Equal(new[] { "PORT : COM3 MESSAGE NO : 7 DATA : W=12<2><CR><LF>", "PORT : COM3 MESSAGE NO : 7 DATA : W=13" }, File.ReadAllLines(file));
        }

        [Fact]
        public void TextWriter_WithoutFileName_IsNotCreated()
        {
            // Without FileName the factory returns null and records why.
            Assert.Null(HandlerXml.Create("<Port Class=\"TextWriter\" />"));
            Assert.Contains("'FileName' attribute is missing", ClassFactory.Errors);
        }

        [Fact]
        public void SerialPort_WritesTheMessageToItsOutputPort()
        {
            // The stand-in's pty pair COMn (opened by its relative name) and COMn.peer, in the working folder.
            int n = 9000 + Process.GetCurrentProcess().Id % 1000;
            string dir = Environment.CurrentDirectory;
            string script = Path.Combine(TestHost.BinDir, "..", "stubs", "SerialPort", "comports.sh");
            Process ports = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\" \"" + dir + "\" " + n) { UseShellExecute = false, RedirectStandardOutput = true });
            // The script prints one process id per line; they are killed in the finally block.
            string[] pids = ports.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            ports.WaitForExit();
            try
            {
                // Checked inside try so the processes are killed even when the script failed.
                Assert.Equal(0, ports.ExitCode);
                IFEHPortAction port = (IFEHPortAction)HandlerXml.Create("<OutputPort Class=\"SerialPort\" PortNumber=\"" + n
                    + "\" LineSpeed=\"9600\" DataBits=\"8\" StopBits=\"1\" Parity=\"None\" Handshake=\"None\" enabled=\"True\" />");
                // The peer is opened before sending, so the written bytes can be read from it.
                using (FileStream peer = new FileStream(Path.Combine(dir, "COM" + n + ".peer"), FileMode.Open, FileAccess.Read))
                {
                    bool ended = false;
                    port.OnEndOfHandling += () => ended = true;
                    port.message = Message("GO\r\n", false);
                    port.ProcessMessage();
                    Assert.True(ended);

                    byte[] buf = new byte[4];
                    int got = 0;
                    // A read can return fewer bytes than asked for, so reads repeat until all four
                    // arrive, each limited to five seconds.
                    while (got < buf.Length)
                    {
                        Task<int> read = peer.ReadAsync(buf, got, buf.Length - got);
                        Assert.True(read.Wait(5000), "nothing arrived on the peer");
                        got += read.Result;
                    }
                    Assert.Equal("GO\r\n", Encoding.ASCII.GetString(buf));
                }

                // Without PortNumber the handler is still created; the error only surfaces when a
                // message is processed.
                port = (IFEHPortAction)HandlerXml.Create("<OutputPort Class=\"SerialPort\" LineSpeed=\"9600\" />");
                port.message = Message("GO\r\n", false);
                Exception e = Assert.Throws<Exception>(() => port.ProcessMessage());
                Assert.Contains("'Output PortNumber' to watch not specified", e.Message);
            }
            finally
            {
                foreach (string pid in pids)
                    Process.Start("kill", pid.Trim()).WaitForExit();
            }
        }
    }
}
