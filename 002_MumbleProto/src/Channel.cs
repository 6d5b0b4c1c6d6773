/*
 * Declares two protobuf-net message contracts: one for a channel's state and one for its removal.
 * In ChannelState each optional scalar is kept in a nullable backing field. Its property reads
 * that field with a fallback value, ShouldSerializeX reports whether the field holds a value, and
 * ResetX sets it back to null. So a value that was set, even when it equals the fallback, is
 * written, and a value never set is left out. Both types store fields they do not declare in an
 * extension object through IExtensible.
 */
using System.ComponentModel;
using ProtoBuf;

namespace MumbleProto {
    /**
     * Defines a channel of a mumble server.
     */
    [ProtoContract()]
    public class ChannelState : IExtensible {
        /// <summary>
        /// Starts as null and is filled in only by Extensible.GetExtensionObject when
        /// createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;

        [ProtoMember(1, IsRequired = false, Name = @"channel_id", DataFormat = DataFormat.TwosComplement)]
        public uint ChannelId {
            // An unset ChannelId reads as 0, so the getter alone cannot tell "never set" from 0;
            // ShouldSerializeChannelId can.
            get { return __pbn__ChannelId ?? default(uint); }
            set { __pbn__ChannelId = value; }
        }

        /// <summary>
        /// protobuf-net finds ShouldSerialize{Property} by name and skips field 1 when it returns
        /// false. It checks whether a value is present, not the value itself, so ChannelId = 0 set
        /// explicitly is still written.
        /// </summary>
        public bool ShouldSerializeChannelId() {
            return __pbn__ChannelId != null;
        }

        public void ResetChannelId() {
            __pbn__ChannelId = null;
        }

        [ProtoMember(2, IsRequired = false, Name = @"parent", DataFormat = DataFormat.TwosComplement)]
        public uint Parent {
            get { return __pbn__Parent ?? default(uint); }
            set { __pbn__Parent = value; }
        }

        public bool ShouldSerializeParent() {
            return __pbn__Parent != null;
        }

        public void ResetParent() {
            __pbn__Parent = null;
        }

        [ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string Name {
            // The getter turns an unset name into "", but assigning null through the setter makes
            // the field unset again, just as ResetName does.
            get { return __pbn__Name ?? ""; }
            set { __pbn__Name = value; }
        }

        public bool ShouldSerializeName() {
            return __pbn__Name != null;
        }

        public void ResetName() {
            __pbn__Name = null;
        }

        /// <summary>
        /// A plain array with no backing field or ShouldSerialize method: a null or empty array
        /// writes no elements, and a read with none leaves the property as it was.
        /// </summary>
        [ProtoMember(4, Name = @"links", DataFormat = DataFormat.TwosComplement)]
        public uint[] Links { get; set; }

        [ProtoMember(5, IsRequired = false, Name = @"description", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string Description {
            get { return __pbn__Description ?? ""; }
            set { __pbn__Description = value; }
        }

        public bool ShouldSerializeDescription() {
            return __pbn__Description != null;
        }

        public void ResetDescription() {
            __pbn__Description = null;
        }

        /// <summary>
        /// Built like Links: no presence tracking beyond the array reference itself.
        /// </summary>
        [ProtoMember(6, Name = @"links_add", DataFormat = DataFormat.TwosComplement)]
        public uint[] LinksAdds { get; set; }

        [ProtoMember(7, Name = @"links_remove", DataFormat = DataFormat.TwosComplement)]
        public uint[] LinksRemoves { get; set; }

        [ProtoMember(8, IsRequired = false, Name = @"temporary", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool Temporary {
            get { return __pbn__Temporary ?? default(bool); }
            set { __pbn__Temporary = value; }
        }

        public bool ShouldSerializeTemporary() {
            return __pbn__Temporary != null;
        }

        public void ResetTemporary() {
            __pbn__Temporary = null;
        }

        [ProtoMember(9, IsRequired = false, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Position {
            // A TwosComplement int32 is written as a plain varint, so a negative Position such as
            // -1 takes ten bytes on the wire.
            get { return __pbn__Position ?? default(int); }
            set { __pbn__Position = value; }
        }

        public bool ShouldSerializePosition() {
            return __pbn__Position != null;
        }

        public void ResetPosition() {
            __pbn__Position = null;
        }

        [ProtoMember(10, IsRequired = false, Name = @"description_hash", DataFormat = DataFormat.Default)]
        public byte[] DescriptionHash {
            // Unlike the string properties, this getter has no fallback and returns null when
            // unset; the array reference is handed out as is.
            get { return __pbn__DescriptionHash; }
            set { __pbn__DescriptionHash = value; }
        }

        public bool ShouldSerializeDescriptionHash() {
            return __pbn__DescriptionHash != null;
        }

        public void ResetDescriptionHash() {
            __pbn__DescriptionHash = null;
        }

        [ProtoMember(11, IsRequired = false, Name = @"max_users", DataFormat = DataFormat.TwosComplement)]
        public uint MaxUsers {
            get { return __pbn__MaxUsers ?? default(uint); }
            set { __pbn__MaxUsers = value; }
        }

        public bool ShouldSerializeMaxUsers() {
            return __pbn__MaxUsers != null;
        }

        public void ResetMaxUsers() {
            __pbn__MaxUsers = null;
        }

        [ProtoMember(12, IsRequired = false, Name = @"is_enter_restricted", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool IsEnterRestricted {
            get { return __pbn__IsEnterRestricted ?? default(bool); }
            set { __pbn__IsEnterRestricted = value; }
        }

        public bool ShouldSerializeIsEnterRestricted() {
            return __pbn__IsEnterRestricted != null;
        }

        public void ResetIsEnterRestricted() {
            __pbn__IsEnterRestricted = null;
        }

        [ProtoMember(13, IsRequired = false, Name = @"can_enter", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool CanEnter {
            // Unlike the other bool properties, an unset CanEnter reads as true. Whether it is
            // written still depends only on ShouldSerializeCanEnter.
            get { return __pbn__CanEnter ?? true; }
            set { __pbn__CanEnter = value; }
        }

        public bool ShouldSerializeCanEnter() {
            return __pbn__CanEnter != null;
        }

        public void ResetCanEnter() {
            __pbn__CanEnter = null;
        }

        /// <summary>
        /// The field is passed by ref so the helper can create the extension object and assign it
        /// when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// In each of these fields, null means "absent from the message". Each property setter
        /// stores a non-null value and each Reset method restores null.
        /// </summary>
        private uint? __pbn__ChannelId;
        private uint? __pbn__Parent;
        private string __pbn__Name;
        private string __pbn__Description;
        private bool? __pbn__Temporary;
        private int? __pbn__Position;
        private byte[] __pbn__DescriptionHash;
        private uint? __pbn__MaxUsers;
        private bool? __pbn__IsEnterRestricted;
        private bool? __pbn__CanEnter;
    }

    /**
     * Defines that a channel has been removed
     */
    [ProtoContract()]
    public class ChannelRemove : IExtensible {
        private IExtension __pbn__extensionData;

        /// <summary>
        /// Required: protobuf-net always writes this field, even as 0. A message without it still
        /// reads, with 0 here.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"channel_id", DataFormat = DataFormat.TwosComplement)]
        public uint ChannelId { get; set; }

        /// <summary>
        /// Works the same way as in ChannelState. The extension object belongs only to this
        /// instance.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
