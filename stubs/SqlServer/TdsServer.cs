// Stand-in for the app's central SQL Server: a TDS 7.4 listener on the loopback that answers
// System.Data.SqlClient (pre-login without encryption, login, SQL batches, RPC calls of
// sp_executesql and of stored procedures by name) and runs every statement on SQLite (Database).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;

namespace PeltaRo.SqlServer {
    public sealed class TdsServer : IDisposable {
        const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Reply = 0x04;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        static readonly Encoding Latin1 = Encoding.Latin1;

        readonly TcpListener listener;
        readonly Database database;

        public TdsServer(Database database, int port) {
            this.database = database;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Dispose() => listener.Stop();

        void Accept() {
            try {
                while(true) {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            } catch(SocketException) {
            } catch(ObjectDisposedException) {
            }
        }

        void Serve(TcpClient client) {
            using(client)
            using(var stream = client.GetStream()) {
                int packetSize = 4096;
                try {
                    while(true) {
                        var (type, payload) = ReadMessage(stream);
                        var reply = new TokenWriter();
                        switch(type) {
                            case PreLogin: Send(stream, PreLoginReply(), packetSize); continue;
                            case Login7: packetSize = Login(payload, reply); break;
                            case SqlBatch: Batch(payload, reply); break;
                            case Rpc: Call(payload, reply); break;
                            case Attention: reply.Done(0xFD, DoneAttention, 0); break;
                            default: throw new InvalidDataException("unknown TDS packet type " + type);
                        }
                        Send(stream, reply.ToArray(), packetSize);
                    }
                } catch(EndOfStreamException) {
                } catch(IOException) {
                }
            }
        }

        static (byte, byte[]) ReadMessage(Stream stream) {
            var message = new MemoryStream();
            byte type;
            byte status;
            do {
                var header = ReadExactly(stream, 8);
                type = header[0];
                status = header[1];
                int length = (header[2] << 8) | header[3];
                message.Write(ReadExactly(stream, length - 8));
            } while((status & 0x01) == 0);
            return (type, message.ToArray());
        }

        static byte[] ReadExactly(Stream stream, int count) {
            var buffer = new byte[count];
            stream.ReadExactly(buffer, 0, count);
            return buffer;
        }

        static void Send(Stream stream, byte[] payload, int packetSize) {
            int chunk = packetSize - 8, offset = 0;
            byte id = 1;
            do {
                int length = Math.Min(chunk, payload.Length - offset);
                bool last = offset + length == payload.Length;
                var header = new byte[] { Reply, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, id++, 0 };
                stream.Write(header);
                stream.Write(payload, offset, length);
                offset += length;
            } while(offset < payload.Length);
            stream.Flush();
        }

        /// <summary>
        /// Version, encryption not supported (so no TLS follows), no instance, no thread id, no MARS.
        /// </summary>
        static byte[] PreLoginReply() {
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
            var result = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for(int i = 0; i < options.Length; i++) {
                result.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            result.WriteByte(0xFF);
            foreach(var option in options)
                result.Write(option);
            return result.ToArray();
        }

        /// <summary>
        /// Every login is accepted here. The user name and password in the LOGIN7 record are never
        /// read, whereas SQL Server checks them and answers a failed login with an error token.
        /// </summary>
        int Login(byte[] login, TokenWriter reply) {
            int packetSize = BitConverter.ToInt32(login, 8);
            int databaseOffset = BitConverter.ToUInt16(login, 68), databaseLength = BitConverter.ToUInt16(login, 70);
            string databaseName = databaseLength > 0 ? Encoding.Unicode.GetString(login, databaseOffset, databaseLength * 2) : "master";
            reply.EnvChange(1, databaseName, "master");
            reply.Byte(0xE3);
            reply.UShort(3 + Collation.Length);
            reply.Byte(7);
            reply.Byte((byte)Collation.Length);
            reply.Bytes(Collation);
            reply.Byte(0);
            var name = "PeltaRo SQL Server stand-in";
            reply.Byte(0xAD);
            reply.UShort(1 + 4 + 1 + name.Length * 2 + 4);
            reply.Byte(1);
            // The LOGINACK always names TDS 7.4, whatever version the client asked for, whereas
            // SQL Server answers with the version it agrees on with that client.
            reply.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            reply.BVarChar(name);
            reply.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            // The packet size the client asks for is taken as it is, and every later reply on this
            // connection is cut into packets of that size; SQL Server may answer with a size of
            // its own.
            reply.EnvChange(4, packetSize.ToString(), "4096");
            reply.Done(0xFD, 0, 0);
            return packetSize;
        }

        void Batch(byte[] payload, TokenWriter reply) {
            int headers = BitConverter.ToInt32(payload, 0);
            string sql = Encoding.Unicode.GetString(payload, headers, payload.Length - headers);
            Run(reply, () => database.Execute(sql, new Dictionary<string, object>()), false);
        }

        void Call(byte[] payload, TokenWriter reply) {
            var reader = new BinaryReader(new MemoryStream(payload), Encoding.Unicode);
            reader.BaseStream.Position = reader.ReadInt32();
            int nameLength = reader.ReadUInt16();
            string procedure = nameLength == 0xFFFF ? ProcedureById(reader.ReadUInt16()) : new string(reader.ReadChars(nameLength));
            reader.ReadUInt16();
            var parameters = new List<(string Name, object Value)>();
            while(reader.BaseStream.Position < reader.BaseStream.Length) {
                string name = new string(reader.ReadChars(reader.ReadByte()));
                byte status = reader.ReadByte();
                object value = ReadValue(reader);
                if((status & 0x02) == 0)
                    parameters.Add((name, value));
            }
            Run(reply, () => {
                if(procedure != "sp_executesql")
                    return database.Call(procedure, parameters);
                var arguments = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for(int i = 2; i < parameters.Count; i++)
                    arguments[parameters[i].Name] = parameters[i].Value;
                // The statement comes from the first parameter and the second, the parameter
                // declarations, is skipped. So each value keeps the type it was read with, unlike
                // SQL Server, which converts the values to the declared types.
                return database.Execute((string)parameters[0].Value, arguments);
            }, true);
        }

        /// <summary>
        /// Only id 10 is known here. The other special ids of the TDS RPC request, such as
        /// sp_prepare or sp_execute, end in NotSupportedException, whereas SQL Server runs them.
        /// </summary>
        static string ProcedureById(int id) => id == 10 ? "sp_executesql" : throw new NotSupportedException("procedure id " + id);

        /// <summary>
        /// Result sets, then the end of the request; an error of the statement reaches the client as
        /// an error token, so SqlClient throws SqlException.
        /// </summary>
        static void Run(TokenWriter reply, Func<Database.Outcome> execute, bool procedure) {
            byte done = procedure ? (byte)0xFF : (byte)0xFD;
            try {
                var outcome = execute();
                foreach(var result in outcome.Results) {
                    reply.Columns(result);
                    foreach(var row in result.Rows)
                        reply.Row(result, row);
                    reply.Done(done, DoneCount | DoneMore, result.Rows.Count);
                }
                reply.Done(done, (ushort)(DoneCount | (procedure ? DoneMore : 0)), outcome.RecordsAffected);
            } catch(Exception ex) {
                reply.Error(ex.Message);
                reply.Done(done, (ushort)(DoneError | (procedure ? DoneMore : 0)), 0);
            }
            if(procedure) {
                reply.Byte(0x79);
                // The return status is always 0, whereas SQL Server sends the value the procedure
                // returned.
                reply.Int(0);
                reply.Done(0xFE, 0, 0);
            }
        }

        /// <summary>
        /// A parameter value of the types SqlClient sends: int, bit, decimal, datetime, float,
        /// varchar and nvarchar; null for a NULL.
        /// </summary>
        static object ReadValue(BinaryReader reader) {
            byte type = reader.ReadByte();
            switch(type) {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: { // DATETIMN
                    reader.ReadByte();
                    int length = reader.ReadByte();
                    if(length == 0)
                        return null;
                    var data = reader.ReadBytes(length);
                    switch(type) {
                        case 0x68: return data[0] != 0;
                        case 0x6D: return length == 8 ? BitConverter.ToDouble(data) : BitConverter.ToSingle(data);
                        case 0x6F:
                            return length == 8
                                ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, 4) * 10 / 3.0))
                                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(data, 0)).AddMinutes(BitConverter.ToUInt16(data, 2));
                        default: return length == 8 ? BitConverter.ToInt64(data) : length == 4 ? BitConverter.ToInt32(data) : length == 2 ? BitConverter.ToInt16(data) : (long)data[0];
                    }
                }
                case 0x6A: // DECIMALN
                case 0x6C: { // NUMERICN
                    reader.ReadByte();
                    reader.ReadByte();
                    int scale = reader.ReadByte();
                    int length = reader.ReadByte();
                    if(length == 0)
                        return null;
                    bool positive = reader.ReadByte() == 1;
                    var magnitude = new BigInteger(reader.ReadBytes(length - 1), isUnsigned: true);
                    decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                    return positive ? value : -value;
                }
                case 0xA7: // BIGVARCHR
                case 0xAF: // BIGCHAR
                case 0xE7: // NVARCHAR
                case 0xEF: { // NCHAR
                    int maxLength = reader.ReadUInt16();
                    reader.ReadBytes(5);
                    var encoding = type >= 0xE7 ? Encoding.Unicode : Latin1;
                    if(maxLength == 0xFFFF)
                        return ReadPlp(reader, encoding);
                    int length = reader.ReadUInt16();
                    return length == 0xFFFF ? null : encoding.GetString(reader.ReadBytes(length));
                }
                default:
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        static string ReadPlp(BinaryReader reader, Encoding encoding) {
            if(reader.ReadUInt64() == ulong.MaxValue)
                return null;
            var data = new MemoryStream();
            for(uint chunk = reader.ReadUInt32(); chunk > 0; chunk = reader.ReadUInt32())
                data.Write(reader.ReadBytes((int)chunk));
            return encoding.GetString(data.ToArray());
        }

        /// <summary>
        /// The tokens of one reply.
        /// </summary>
        sealed class TokenWriter {
            readonly MemoryStream data = new MemoryStream();

            public byte[] ToArray() => data.ToArray();
            public void Byte(byte value) => data.WriteByte(value);
            public void Bytes(byte[] value) => data.Write(value);
            public void UShort(int value) => Bytes(BitConverter.GetBytes((ushort)value));
            public void Int(int value) => Bytes(BitConverter.GetBytes(value));
            public void BVarChar(string value) {
                Byte((byte)value.Length);
                Bytes(Encoding.Unicode.GetBytes(value));
            }

            public void EnvChange(byte type, string newValue, string oldValue) {
                Byte(0xE3);
                UShort(1 + 2 + (newValue.Length + oldValue.Length) * 2);
                Byte(type);
                BVarChar(newValue);
                BVarChar(oldValue);
            }

            public void Done(byte token, ushort status, long count) {
                Byte(token);
                UShort(status);
                UShort(0);
                Bytes(BitConverter.GetBytes(count));
            }

            public void Error(string message) {
                const string server = "PeltaRo";
                Byte(0xAA);
                UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
                Int(50000);
                Byte(1);
                Byte(16);
                UShort(message.Length);
                Bytes(Encoding.Unicode.GetBytes(message));
                BVarChar(server);
                Byte(0);
                Int(1);
            }

            public void Columns(Database.Result result) {
                Byte(0x81);
                UShort(result.Columns.Count);
                foreach(var column in result.Columns) {
                    Int(0);
                    UShort(0x0001);
                    switch(column.Type) {
                        case Database.ColumnType.Int: Byte(0x26); Byte(4); break;
                        case Database.ColumnType.BigInt: Byte(0x26); Byte(8); break;
                        case Database.ColumnType.Bit: Byte(0x68); Byte(1); break;
                        case Database.ColumnType.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte((byte)column.Scale); break;
                        case Database.ColumnType.DateTime: Byte(0x6F); Byte(8); break;
                        case Database.ColumnType.Float: Byte(0x6D); Byte(8); break;
                        default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
                    }
                    BVarChar(column.Name);
                }
            }

            public void Row(Database.Result result, object[] row) {
                Byte(0xD1);
                for(int i = 0; i < row.Length; i++) {
                    var column = result.Columns[i];
                    object value = row[i];
                    if(value == null) {
                        if(column.Type == Database.ColumnType.Text)
                            Bytes(BitConverter.GetBytes(ulong.MaxValue));
                        else
                            Byte(0);
                        continue;
                    }
                    switch(column.Type) {
                        case Database.ColumnType.Int: Byte(4); Int((int)value); break;
                        case Database.ColumnType.BigInt: Byte(8); Bytes(BitConverter.GetBytes((long)value)); break;
                        case Database.ColumnType.Bit: Byte(1); Byte((bool)value ? (byte)1 : (byte)0); break;
                        case Database.ColumnType.Float: Byte(8); Bytes(BitConverter.GetBytes((double)value)); break;
                        case Database.ColumnType.Decimal: {
                            decimal number = Math.Round((decimal)value, column.Scale);
                            var magnitude = new BigInteger(Math.Abs(number) * (decimal)BigInteger.Pow(10, column.Scale)).ToByteArray(isUnsigned: true);
                            Byte(17);
                            Byte(number < 0 ? (byte)0 : (byte)1);
                            Bytes(magnitude);
                            Bytes(new byte[16 - magnitude.Length]);
                            break;
                        }
                        case Database.ColumnType.DateTime: {
                            var moment = (DateTime)value;
                            long ticks = (long)Math.Round(moment.TimeOfDay.TotalMilliseconds * 0.3);
                            int days = (moment.Date - new DateTime(1900, 1, 1)).Days;
                            if(ticks >= 300L * 86400) {
                                ticks = 0;
                                days++;
                            }
                            Byte(8);
                            Int(days);
                            Bytes(BitConverter.GetBytes((uint)ticks));
                            break;
                        }
                        default: {
                            var text = Encoding.Unicode.GetBytes((string)value);
                            Bytes(BitConverter.GetBytes((ulong)text.Length));
                            if(text.Length > 0) {
                                Int(text.Length);
                                Bytes(text);
                            }
                            Int(0);
                            break;
                        }
                    }
                }
            }
        }
    }
}
