/*
 * A protobuf-net message holding required alpha and beta codec versions, a prefer-alpha flag and
 * an optional opus flag, with unknown fields kept in the extension data.
 */
using ProtoBuf;
using System.ComponentModel;

namespace MumbleProto
{
	[ProtoContract]
	public class CodecVersion : IExtensible
	{
		private IExtension __pbn__extensionData;

		/// <summary>
		/// Null means opus was never set, so the getter reports false.
		/// </summary>
		private bool? __pbn__Opus;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
		}

		[ProtoMember(1, Name = "alpha", IsRequired = true)]
		public int Alpha
		{
			get;
			set;
		}

		[ProtoMember(2, Name = "beta", IsRequired = true)]
		public int Beta
		{
			get;
			set;
		}

		[ProtoMember(3, Name = "prefer_alpha", IsRequired = true)]
		public bool PreferAlpha
		{
			get;
			set;
		}

		[ProtoMember(4, IsRequired = false, Name = "opus", DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool Opus
		{
			get
			{
				return __pbn__Opus ?? false;
			}
			set
			{
				__pbn__Opus = value;
			}
		}

		/// <summary>
		/// protobuf-net finds this by name, so opus is written only after an explicit set, even to
		/// false.
		/// </summary>
		public bool ShouldSerializeOpus()
		{
			return __pbn__Opus != null;
		}

		public void ResetOpus()
		{
			__pbn__Opus = null;
		}
	}
}
