// Stand-in for SQL Server (a host program that is not here and is not rebuilt): one client connection. It answers
// the pre-login without encryption, checks the SQL login against the stand-in's own login, and runs each batch,
// sp_executesql call and transaction request on its own SQLite connection, answering with TDS tokens.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
    internal sealed class Session
    {
        private const string ServerName = "localhost";
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpClient client;
        private readonly Settings settings;
        private readonly PacketStream packets;
        private Database database;
        private long transaction;

        public Session(TcpClient client, Settings settings)
        {
            this.client = client;
            this.settings = settings;
            packets = new PacketStream(client.GetStream());
        }

        public void Run()
        {
            try
            {
                for (Tuple<byte, byte[]> message = packets.Read(); message != null; message = packets.Read())
                {
                    var answer = new TdsWriter();
                    switch (message.Item1)
                    {
                        case PacketType.PreLogin:
                            packets.Write(PacketType.Reply, PreLogin());
                            continue;
                        case PacketType.Login7:
                            Login(new TdsReader(message.Item2), answer);
                            break;
                        case PacketType.SqlBatch:
                        {
                            var reader = new TdsReader(message.Item2);
                            reader.SkipAllHeaders();
                            string text = Encoding.Unicode.GetString(message.Item2, reader.Position, message.Item2.Length - reader.Position);
                            Execute(() => database.Execute(text, new Dictionary<string, object>()), answer, Done.Final);
                            break;
                        }
                        case PacketType.Rpc:
                            Rpc(new TdsReader(message.Item2), answer);
                            break;
                        case PacketType.TransactionManager:
                            TransactionRequest(new TdsReader(message.Item2), answer);
                            break;
                        case PacketType.Attention:
                            answer.Done(Done.Final, Done.Attention, 0, 0);
                            break;
                        default:
                            answer.Error(4002, 16, "The stand-in does not take TDS packets of type " + message.Item1 + ".", ServerName);
                            answer.Done(Done.Final, Done.Error, 0, 0);
                            break;
                    }
                    packets.Write(PacketType.Reply, answer.ToArray());
                }
            }
            catch (Exception e)
            {
                Log.Write("connection ended: " + e.Message);
            }
            finally
            {
                if (database != null)
                    database.Dispose();
                client.Close();
            }
        }

        /// <summary>Version 11.0, encryption not supported, the default instance, no MARS.</summary>
        private static byte[] PreLogin()
        {
            byte[][] options = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var answer = new TdsWriter();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                answer.Byte((byte)i);
                answer.Byte((byte)(offset >> 8));
                answer.Byte((byte)offset);
                answer.Byte(0);
                answer.Byte((byte)options[i].Length);
                offset += options[i].Length;
            }
            answer.Byte(0xFF);
            foreach (byte[] option in options)
                answer.Bytes(option);
            return answer.ToArray();
        }

        private void Login(TdsReader login, TdsWriter answer)
        {
            login.Position = 8;
            int packetSize = login.Int();
            Func<int, string> field = at =>
            {
                login.Position = at;
                int offset = login.UShort();
                return login.UnicodeAt(offset, login.UShort());
            };
            string user = field(40);
            login.Position = 44;
            int passwordOffset = login.UShort(), passwordLength = login.UShort();
            var password = new char[passwordLength];
            for (int i = 0; i < passwordLength; i++)
            {
                login.Position = passwordOffset + i * 2;
                password[i] = (char)(Unscramble(login.Byte()) | (Unscramble(login.Byte()) << 8));
            }
            string catalog = field(68);
            if (user != settings.Login || new string(password) != settings.Password || (catalog.Length > 0 && !string.Equals(catalog, settings.Catalog, StringComparison.OrdinalIgnoreCase)))
            {
                Log.Write("login refused for '" + user + "'");
                answer.Error(18456, 14, "Login failed for user '" + user + "'.", ServerName);
                answer.Done(Done.Final, Done.Error, 0, 0);
                return;
            }
            database = new Database(settings.DatabaseFile);
            answer.EnvChange(1, settings.Catalog, "master");
            answer.EnvChange(7, Collation, new byte[0]);
            answer.Token(0xAD, w =>
            {
                w.Byte(1);
                w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                w.BVarChar("SQL Server stand-in");
                w.Bytes(new byte[] { 11, 0, 0, 0 });
            });
            answer.EnvChange(4, packetSize.ToString(), packets.PacketSize.ToString());
            answer.Done(Done.Final, 0, 0, 0);
            packets.PacketSize = packetSize;
        }

        /// <summary>The login record's password: each byte's nibbles swapped and XORed with 0xA5.</summary>
        private static int Unscramble(byte b)
        {
            b ^= 0xA5;
            return ((b << 4) | (b >> 4)) & 0xFF;
        }

        /// <summary>
        /// sp_executesql (procedure id 10 or by name): the statement, its parameter declarations, the values; another
        /// procedure by its name.
        /// </summary>
        private void Rpc(TdsReader reader, TdsWriter answer)
        {
            reader.SkipAllHeaders();
            int nameLength = reader.UShort();
            string procedure = nameLength == 0xFFFF ? (reader.UShort() == 10 ? "sp_executesql" : "?") : reader.Unicode(nameLength);
            reader.UShort();
            var values = new List<KeyValuePair<string, object>>();
            while (reader.More)
            {
                string name = reader.Unicode(reader.Byte());
                reader.Byte();
                values.Add(new KeyValuePair<string, object>(name, TypeInfo.Read(reader).ReadValue(reader)));
            }
            if (string.Equals(procedure, "sp_executesql", StringComparison.OrdinalIgnoreCase) && values.Count > 0)
            {
                var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 2; i < values.Count; i++)
                    parameters[values[i].Key] = values[i].Value;
                Execute(() => database.Execute((string)values[0].Value, parameters), answer, Done.InProc);
            }
            else
                Execute(() => database.Call(procedure, values), answer, Done.InProc);
            answer.Byte(0x79);
            answer.Int(0);
            answer.Done(Done.Proc, 0, 0, 0);
        }

        /// <summary>Answers each statement's rows and rows touched, or its error, each closed by its done token.</summary>
        private void Execute(Func<List<Result>> run, TdsWriter answer, byte doneToken)
        {
            foreach (Result result in run())
            {
                if (result.Error != null)
                {
                    answer.Error(result.Error.Number, 16, result.Error.Message, ServerName);
                    answer.Done(doneToken, Done.Error | Done.More, 0, 0);
                    continue;
                }
                if (result.Columns != null)
                    Results.Write(answer, result);
                answer.Done(doneToken, (ushort)(Done.More | (result.Rows >= 0 ? Done.Count : 0)), result.Command, Math.Max(result.Rows, 0));
            }
            if (doneToken == Done.Final)
                answer.Done(Done.Final, 0, 0, 0);
        }

        private void TransactionRequest(TdsReader reader, TdsWriter answer)
        {
            reader.SkipAllHeaders();
            int request = reader.UShort();
            byte[] descriptor = BitConverter.GetBytes(transaction);
            try
            {
                switch (request)
                {
                    case 5: // begin
                        database.Begin();
                        descriptor = BitConverter.GetBytes(++transaction);
                        answer.EnvChange(8, descriptor, new byte[0]);
                        break;
                    case 7: // commit
                        database.Commit();
                        answer.EnvChange(9, new byte[0], descriptor);
                        break;
                    case 8: // rollback
                        database.Rollback();
                        answer.EnvChange(10, new byte[0], descriptor);
                        break;
                    default:
                        throw new SqlError(4002, "The stand-in does not take transaction requests of type " + request + ".");
                }
                answer.Done(Done.Final, 0, 0, 0);
            }
            catch (SqlError e)
            {
                answer.Error(e.Number, 16, e.Message, ServerName);
                answer.Done(Done.Final, Done.Error, 0, 0);
            }
        }
    }
}
