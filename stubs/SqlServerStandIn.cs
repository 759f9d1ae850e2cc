// Stand-in for a SQL Server, for the tests only: it is no database. It listens on 127.0.0.1,
// TCP 1433, answers SQL Browser requests on UDP 1434 for its one instance, answers PRELOGIN
// without encryption and accepts a LOGIN7 only for the user name and password it was started with;
// any other login gets the login-failed error.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
  {
  public sealed class SqlServerStandIn : IDisposable
    {
    private readonly TcpListener tcp = new TcpListener( IPAddress.Loopback, 1433 );
    private readonly UdpClient browser = new UdpClient( new IPEndPoint( IPAddress.Loopback, 1434 ) );
    private readonly String instanceName, userName, password;

    public SqlServerStandIn( String instanceName, String userName, String password )
      {
      this.instanceName = instanceName;
      this.userName = userName;
      this.password = password;
      tcp.Start();
      new Thread( Serve ) { IsBackground = true }.Start();
      new Thread( Browse ) { IsBackground = true }.Start();
      }

    public void Dispose()
      {
      tcp.Stop();
      browser.Close();
      }

    // SQL Browser: 0x04 and an instance name in, 0x05, a uint16 length and the instance's port out
    private void Browse()
      {
      try
        {
        while ( true )
          {
          IPEndPoint client = null;
          byte[] request = browser.Receive( ref client );
          String name = Encoding.ASCII.GetString( request, 1, request.Length - 1 ).TrimEnd( '\0' );
          if ( request[0] == 4 && name.Equals( instanceName, StringComparison.OrdinalIgnoreCase ) )
            {
            byte[] text = Encoding.ASCII.GetBytes( "ServerName;" + Environment.MachineName + ";InstanceName;" + instanceName + ";IsClustered;No;Version;15.0.0.0;tcp;1433;;" );
            byte[] reply = new byte[text.Length + 3];
            reply[0] = 5;
            BitConverter.GetBytes( (UInt16)text.Length ).CopyTo( reply, 1 );
            text.CopyTo( reply, 3 );
            browser.Send( reply, reply.Length, client );
            }
          }
        }
      catch ( Exception e ) when ( e is SocketException || e is ObjectDisposedException )
        {
        }
      }

    private void Serve()
      {
      try
        {
        while ( true )
          {
          using ( TcpClient client = tcp.AcceptTcpClient() )
            {
            try
              {
              Login( client.GetStream() );
              }
            catch ( IOException )
              {
              }
            }
          }
        }
      catch ( Exception e ) when ( e is SocketException || e is ObjectDisposedException )
        {
        }
      }

    private void Login( Stream stream )
      {
      // PRELOGIN: VERSION 15.0 and ENCRYPTION not supported, so LOGIN7 comes in clear
      Read( stream );
      Send( stream, new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 } );

      byte[] login = Read( stream );
      String user = Field( login, 40, false );
      MemoryStream reply = new MemoryStream();
      BinaryWriter writer = new BinaryWriter( reply );
      Boolean accepted = user == userName && Field( login, 44, true ) == password;
      if ( accepted )
        {
        // LOGINACK: interface, TDS 7.4, program name, program version
        byte[] program = Encoding.Unicode.GetBytes( "StandIn" );
        writer.Write( (byte)0xAD );
        writer.Write( (UInt16)( 10 + program.Length ) );
        writer.Write( new byte[] { 1, 0x74, 0, 0, 4, (byte)( program.Length / 2 ) } );
        writer.Write( program );
        writer.Write( new byte[] { 15, 0, 0, 0 } );
        }
      else
        {
        // ERROR: number, state, class, message, no server or procedure name, line
        byte[] message = Encoding.Unicode.GetBytes( "Login failed for user '" + user + "'." );
        writer.Write( (byte)0xAA );
        writer.Write( (UInt16)( 14 + message.Length ) );
        writer.Write( 18456 );
        writer.Write( new byte[] { 1, 14 } );
        writer.Write( (UInt16)( message.Length / 2 ) );
        writer.Write( message );
        writer.Write( new byte[] { 0, 0 } );
        writer.Write( 1 );
        }
      // DONE, with the error bit on a refusal
      writer.Write( (byte)0xFD );
      writer.Write( (UInt16)( accepted ? 0 : 2 ) );
      writer.Write( new byte[10] );
      Send( stream, reply.ToArray() );
      }

    // a LOGIN7 string from its offset and length in characters; the password's bytes are unscrambled
    private static String Field( byte[] login, int at, Boolean scrambled )
      {
      byte[] text = new byte[2 * BitConverter.ToUInt16( login, at + 2 )];
      Array.Copy( login, BitConverter.ToUInt16( login, at ), text, 0, text.Length );
      for ( int i = 0; scrambled && i < text.Length; i++ )
        {
        int b = text[i] ^ 0xA5;
        text[i] = (byte)( b << 4 | b >> 4 );
        }
      return Encoding.Unicode.GetString( text );
      }

    // one packet's body
    private static byte[] Read( Stream stream )
      {
      byte[] header = Fill( stream, 8 );
      return Fill( stream, ( header[2] << 8 | header[3] ) - 8 );
      }

    private static byte[] Fill( Stream stream, int count )
      {
      byte[] data = new byte[count];
      for ( int read = 0, n; read < count; read += n )
        {
        n = stream.Read( data, read, count - read );
        if ( n == 0 )
          {
          throw new EndOfStreamException();
          }
        }
      return data;
      }

    private static void Send( Stream stream, byte[] body )
      {
      int length = body.Length + 8;
      stream.Write( new byte[] { 4, 1, (byte)( length >> 8 ), (byte)length, 0, 0, 1, 0 }, 0, 8 );
      stream.Write( body, 0, body.Length );
      }
    }
  }
