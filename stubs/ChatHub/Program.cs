// Stand-in for the chat hub that the app's MainViewChats talks to: a SignalR hub that relays a
// message to every client or to one connection. Start it with --urls http://127.0.0.1:5080 and
// point PELTARO_CHATHUB at http://127.0.0.1:5080/chatHub.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSignalR();
var app = builder.Build();
app.MapHub<ChatHub>("/chatHub");
app.Run();

/// <summary>
/// Every client hears ReceiveMessage(user, message); a message to one connection reaches it and
/// the sender.
/// </summary>
public class ChatHub : Hub {
    public Task SendMessage(string user, string message) => Clients.All.SendAsync("ReceiveMessage", user, message);

    public Task SendMessageUser(string connectionId, string user, string message) =>
        Clients.Clients(connectionId, Context.ConnectionId).SendAsync("ReceiveMessage", user, message);
}
