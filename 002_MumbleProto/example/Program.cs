using System;
using System.IO;
using System.Linq;
using MumbleProto;
using ProtoBuf;

// Writes a ChannelState made from the command line with protobuf-net, prints its bytes as hex, then
// reads them back and prints each field that was read and whether it is set.
if (args.Length < 2) {
    Console.Error.WriteLine("usage: ID NAME [PARENT] [LINKS, e.g. 1,2]");
    return 2;
}
var channel = new ChannelState { ChannelId = uint.Parse(args[0]), Name = args[1] };
if (args.Length > 2) channel.Parent = uint.Parse(args[2]);
if (args.Length > 3) channel.Links = args[3].Split(',').Select(uint.Parse).ToArray();

var stream = new MemoryStream();
Serializer.Serialize(stream, channel);
Console.WriteLine("bytes: " + Convert.ToHexString(stream.ToArray()));

stream.Position = 0;
var read = Serializer.Deserialize<ChannelState>(stream);
Console.WriteLine($"channel_id: {read.ChannelId} (set: {read.ShouldSerializeChannelId()})");
Console.WriteLine($"name: {read.Name} (set: {read.ShouldSerializeName()})");
Console.WriteLine($"parent: {read.Parent} (set: {read.ShouldSerializeParent()})");
Console.WriteLine($"links: {string.Join(",", read.Links ?? new uint[0])} (set: {read.Links != null})");
Console.WriteLine($"can_enter: {read.CanEnter} (set: {read.ShouldSerializeCanEnter()})");
return 0;
