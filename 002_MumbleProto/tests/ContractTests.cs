/*
 * Checks what protobuf-net writes and reads for ChannelState, ChannelRemove and CodecVersion at
 * the wire level. Write and Read round-trip a message through a MemoryStream. Fields parses the
 * raw bytes on its own, so the tests can assert exactly which field numbers were emitted and in
 * what order, without trusting the deserializer. The tests cover presence tracking through
 * ShouldSerialize and Reset, fields that are always written, and unknown fields surviving a round
 * trip.
 */
using System.Collections.Generic;
using System.IO;
using MumbleProto;
using ProtoBuf;
using Xunit;

namespace MumbleProto.Tests {
    public class ContractTests {
        private static byte[] Write<T>(T message) {
            var stream = new MemoryStream();
            Serializer.Serialize(stream, message);
            return stream.ToArray();
        }

        private static T Read<T>(byte[] bytes) {
            return Serializer.Deserialize<T>(new MemoryStream(bytes));
        }

        /// <summary>
        /// Base-128 varint with the low group first: each byte adds its low 7 bits at a shift 7
        /// higher than the one before, and a byte below 0x80 ends the value; e.g. AC 02 gives 0x2C
        /// | 2 &lt;&lt; 7 = 300. at is left just past the last byte.
        /// </summary>
        private static ulong Varint(byte[] bytes, ref int at) {
            ulong value = 0;
            for (var shift = 0; ; shift += 7) {
                var b = bytes[at++];
                value |= (ulong)(b & 0x7F) << shift;
                if (b < 0x80) return value;
            }
        }

        /// <summary>The field numbers on the wire, in order, one per tag.</summary>
        private static List<int> Fields(byte[] bytes) {
            // Each tag holds the field number above its low three bits and the wire type in them.
            // The payload is skipped by type: 0 is a varint, 1 is eight bytes, 2 is a varint
            // length followed by that many bytes, 5 is four bytes. Any other type throws.
            var fields = new List<int>();
            for (var at = 0; at < bytes.Length;) {
                var tag = Varint(bytes, ref at);
                fields.Add((int)(tag >> 3));
                switch (tag & 7) {
                    case 0: Varint(bytes, ref at); break;
                    case 1: at += 8; break;
                    case 2:
                        var length = (int)Varint(bytes, ref at);
                        at += length;
                        break;
                    case 5: at += 4; break;
                    default: throw new InvalidDataException("wire type " + (tag & 7));
                }
            }
            return fields;
        }

        [Fact]
        public void ChannelStateWritesAllThirteenFieldsAndReadsThemBack() {
            var channel = new ChannelState {
                ChannelId = 7, Parent = 1, Name = "Lobby", Links = new uint[] { 2, 3 }, Description = "Talk here",
                LinksAdds = new uint[] { 4 }, LinksRemoves = new uint[] { 5 }, Temporary = true, Position = -3,
                DescriptionHash = new byte[] { 0xAB, 0xCD }, MaxUsers = 10, IsEnterRestricted = true, CanEnter = false
            };

            var bytes = Write(channel);
            // Field 4 appears twice because the two Links values are written as two tags, one per
            // element.
            Assert.Equal(new[] { 1, 2, 3, 4, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 }, Fields(bytes));

            var read = Read<ChannelState>(bytes);
            Assert.Equal(7u, read.ChannelId);
            Assert.Equal(1u, read.Parent);
            Assert.Equal("Lobby", read.Name);
            Assert.Equal(new uint[] { 2, 3 }, read.Links);
            Assert.Equal("Talk here", read.Description);
            Assert.Equal(new uint[] { 4 }, read.LinksAdds);
            Assert.Equal(new uint[] { 5 }, read.LinksRemoves);
            Assert.True(read.Temporary);
            Assert.Equal(-3, read.Position);
            Assert.Equal(new byte[] { 0xAB, 0xCD }, read.DescriptionHash);
            Assert.Equal(10u, read.MaxUsers);
            Assert.True(read.IsEnterRestricted);
            Assert.False(read.CanEnter);
        }

        [Fact]
        public void ChannelStateWritesOnlyWhatIsSetEvenToDefaults() {
            var channel = new ChannelState();
            // An empty message writes nothing; reading nothing gives CanEnter true,
            // DescriptionHash null and Name "".
            Assert.Empty(Write(channel));
            var empty = Read<ChannelState>(new byte[0]);
            Assert.True(empty.CanEnter);
            Assert.Null(empty.DescriptionHash);
            Assert.Equal("", empty.Name);
            Assert.False(empty.ShouldSerializeChannelId());

            channel.ChannelId = 0;
            channel.Name = "";
            channel.Temporary = false;
            channel.CanEnter = true;
            var bytes = Write(channel);
            // Assigning default values still writes fields 1, 3, 8 and 13, so presence is tracked
            // by assignment, not by comparing with the default.
            Assert.Equal(new[] { 1, 3, 8, 13 }, Fields(bytes));
            var read = Read<ChannelState>(bytes);
            Assert.True(read.ShouldSerializeChannelId());
            Assert.True(read.ShouldSerializeName());
            Assert.True(read.ShouldSerializeTemporary());
            Assert.False(read.ShouldSerializeParent());

            // Reset clears presence, so the same values are again left out of the output.
            channel.ResetChannelId();
            channel.ResetName();
            channel.ResetTemporary();
            channel.ResetCanEnter();
            Assert.Empty(Write(channel));
        }

        [Fact]
        public void ChannelRemoveAlwaysWritesChannelId() {
            // A ChannelRemove that was never set still serializes to two bytes, so its ChannelId
            // is written even without assignment. The value 300 needs a multi-byte varint.
            Assert.Equal(new byte[] { 0x08, 0x00 }, Write(new ChannelRemove()));
            Assert.Equal(300u, Read<ChannelRemove>(Write(new ChannelRemove { ChannelId = 300 })).ChannelId);
        }

        [Fact]
        public void CodecVersionWritesRequiredFieldsAndOpusOnlyOnceSet() {
            var codec = new CodecVersion { Alpha = -5, Beta = 0, PreferAlpha = false };
            // Beta 0 and PreferAlpha false are still written, while Opus is left out until it is
            // assigned, even when assigned false.
            Assert.Equal(new[] { 1, 2, 3 }, Fields(Write(codec)));

            codec.Opus = false;
            var bytes = Write(codec);
            Assert.Equal(new[] { 1, 2, 3, 4 }, Fields(bytes));
            var read = Read<CodecVersion>(bytes);
            Assert.Equal(-5, read.Alpha);
            Assert.Equal(0, read.Beta);
            Assert.False(read.PreferAlpha);
            Assert.True(read.ShouldSerializeOpus());
            Assert.False(read.Opus);

            codec.ResetOpus();
            Assert.Equal(new[] { 1, 2, 3 }, Fields(Write(codec)));
        }

        /// <summary>Field 100 (a string) and field 111 (a varint) are declared by none of the contracts.</summary>
        private static readonly byte[] Unknown = { 0xA2, 0x06, 0x02, 0x68, 0x69, 0xF8, 0x06, 0x2A };

        /// <summary>
        /// The unknown bytes are appended after the known ones, and re-serializing must reproduce
        /// the input exactly. That requires unknown fields to be kept and written back after the
        /// known fields, in their original order.
        /// </summary>
        private static void KeepsUnknownFields<T>(params byte[] known) {
            var bytes = new byte[known.Length + Unknown.Length];
            known.CopyTo(bytes, 0);
            Unknown.CopyTo(bytes, known.Length);
            Assert.Equal(bytes, Write(Read<T>(bytes)));
        }

        [Fact]
        public void UnknownFieldsSurviveAReadAndAWrite() {
            // Each known prefix must equal what Write itself emits for those values, or the byte
            // comparison fails even though the unknown fields were kept.
            KeepsUnknownFields<ChannelState>(0x08, 0x03, 0x1A, 0x01, 0x41);
            KeepsUnknownFields<ChannelRemove>(0x08, 0x03);
            KeepsUnknownFields<CodecVersion>(0x08, 0x01, 0x10, 0x02, 0x18, 0x01);
        }
    }
}
