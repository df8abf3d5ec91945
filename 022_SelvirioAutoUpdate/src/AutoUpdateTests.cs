/*
 * NUnit fixture and console entry point for running the update server locally. The test starts a
 * server, prints every field of each file offered under the key Desktop, then disposes it. Main
 * keeps a server listening until Enter is pressed.
 */
using System;
using System.Net.Sockets;
using NUnit.Framework;

namespace Selvirio.AutoUpdate
{
    [TestFixture]
    public class AutoUpdateTests
    {
        [Test]
        public void ServerStart()
        {
            using(AutoUpdateServer server = new AutoUpdateServer())
            {
                server.Start();
                var list = server.GetUpdateFileInfos("Desktop");

                foreach (var fileInfo in list)
                {
                    System.Console.WriteLine("{0}|{1}|{2}|{3}|{4}|{5}", fileInfo.ServerRelativePath, fileInfo.TargetRelativePath, fileInfo.UpdateType, fileInfo.IsComSelfRegister,fileInfo.FileSize,fileInfo.FileSignature);
                }
            }			
		}

        static int Main(string[] args)
        {
            using (AutoUpdateServer server = new AutoUpdateServer())
            {
                server.Start();
                Console.WriteLine("Server Started.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
