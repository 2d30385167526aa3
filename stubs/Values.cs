// A stand-in for the Unity engine: it draws nothing and plays no sound. The values, helpers and
// attributes that the scripts in src/ use.
using System;

namespace UnityEngine
{
	//-------------------------------------------------------------------------
	public struct Vector3
	{
		/// <summary>
		/// Unlike Unity's Vector3, this one has only its three fields, with no constructors,
		/// operators or methods.
		/// </summary>
		public float x;
		public float y;
		public float z;
	}

	//-------------------------------------------------------------------------
	public struct Color
	{
		/// <summary>
		/// Unity's Color also has constructors and arithmetic; this one has only its fields and the
		/// two conversions to and from bytes.
		/// </summary>
		public float r;
		public float g;
		public float b;
		public float a;

		//---------------------------------------------------------------------
		public static implicit operator Color32(Color p_color)
		{
			Color32 color32;
			color32.r = uByte(p_color.r);
			color32.g = uByte(p_color.g);
			color32.b = uByte(p_color.b);
			color32.a = uByte(p_color.a);
			return color32;
		}

		//---------------------------------------------------------------------
		public static implicit operator Color(Color32 p_color32)
		{
			return new Color { r = p_color32.r / 255.0f, g = p_color32.g / 255.0f, b = p_color32.b / 255.0f, a = p_color32.a / 255.0f };
		}

		//---------------------------------------------------------------------
		static byte uByte(float p_rChannel)
		{
			return (byte)Math.Round(Math.Clamp(p_rChannel, 0.0f, 1.0f) * 255.0f);
		}
	}

	//-------------------------------------------------------------------------
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;
	}

	//-------------------------------------------------------------------------
	public static class Time
	{
		// Set by the host's frame step.
		public static float deltaTime { get; internal set; }
	}

	//-------------------------------------------------------------------------
	public static class Debug
	{
		//---------------------------------------------------------------------
		public static void Log(object p_message)
		{
			Console.WriteLine(p_message);
		}
	}

	//-------------------------------------------------------------------------
	public static class Mathf
	{
		//---------------------------------------------------------------------
		public static float Clamp(float p_rValue, float p_rMin, float p_rMax)
		{
			if (p_rValue < p_rMin)
				return p_rMin;

			return (p_rValue > p_rMax) ? p_rMax : p_rValue;
		}
	}

	//-------------------------------------------------------------------------
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	//-------------------------------------------------------------------------
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_typeRequired;

		//---------------------------------------------------------------------
		public RequireComponent(Type p_type)
		{
			m_typeRequired = p_type;
		}
	}
}
