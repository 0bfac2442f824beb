// Stand-in for Photon's wire protocol: a binary writer and reader of typed values, which keep their types across the wire.
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace ExitGames.Client.Photon {
	public static class Protocol {
		/// <summary>
		/// These type codes and the layout after each one belong to this stub and are read back
		/// only by Read below; Photon's own binary protocol uses other codes, so it cannot read
		/// bytes from a real Photon peer.
		/// </summary>
		const byte TNull = 0, TBool = 1, TByte = 2, TInt = 3, TLong = 4, TFloat = 5, TDouble = 6,
			TString = 7, TVector3 = 8, TQuaternion = 9, TEnum = 10, TArray = 11;

		public static byte[] Serialize(object value) {
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m, Encoding.UTF8);
			Write(w, value);
			w.Flush();
			return m.ToArray();
		}

		public static void Write(BinaryWriter w, object value) {
			if (value == null) {
				w.Write(TNull);
			} else if (value is Enum) {
				// an enum goes as its type name and value, rebuilt by type lookup on the other side
				w.Write(TEnum);
				w.Write(value.GetType().FullName);
				w.Write(Convert.ToInt64(value));
			} else if (value is bool) {
				w.Write(TBool);
				w.Write((bool)value);
			} else if (value is byte) {
				w.Write(TByte);
				w.Write((byte)value);
			} else if (value is int) {
				w.Write(TInt);
				w.Write((int)value);
			} else if (value is long) {
				w.Write(TLong);
				w.Write((long)value);
			} else if (value is float) {
				w.Write(TFloat);
				w.Write((float)value);
			} else if (value is double) {
				w.Write(TDouble);
				w.Write((double)value);
			} else if (value is string) {
				w.Write(TString);
				w.Write((string)value);
			} else if (value is Vector3) {
				Vector3 v = (Vector3)value;
				w.Write(TVector3);
				w.Write(v.x);
				w.Write(v.y);
				w.Write(v.z);
			} else if (value is Quaternion) {
				Quaternion q = (Quaternion)value;
				w.Write(TQuaternion);
				w.Write(q.x);
				w.Write(q.y);
				w.Write(q.z);
				w.Write(q.w);
			} else if (value is object[]) {
				object[] a = (object[])value;
				w.Write(TArray);
				w.Write(a.Length);
				foreach (object o in a) Write(w, o);
			} else {
				throw new ArgumentException("Photon cannot serialize a value of type " + value.GetType().FullName);
			}
		}

		public static object Read(BinaryReader r) {
			byte t = r.ReadByte();
			switch (t) {
			case TNull: return null;
			case TBool: return r.ReadBoolean();
			case TByte: return r.ReadByte();
			case TInt: return r.ReadInt32();
			case TLong: return r.ReadInt64();
			case TFloat: return r.ReadSingle();
			case TDouble: return r.ReadDouble();
			case TString: return r.ReadString();
			case TVector3: return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			case TQuaternion: return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			case TEnum: {
				string name = r.ReadString();
				long value = r.ReadInt64();
				Type type = typeof(Protocol).Assembly.GetType(name) ?? Type.GetType(name);
				if (type == null || !type.IsEnum) throw new InvalidDataException("Photon received an enum of unknown type " + name);
				return Enum.ToObject(type, value);
			}
			case TArray: {
				object[] a = new object[r.ReadInt32()];
				for (int i = 0; i < a.Length; i++) a[i] = Read(r);
				return a;
			}
			default:
				throw new InvalidDataException("Photon received an unknown type code " + t);
			}
		}
	}
}
