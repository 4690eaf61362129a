/*
 * Pops two values, pushes 1 when they compare equal and 0 otherwise, then advances Pc by one.
 * Pairs where either side is neither numeric nor Boolean are compared by reference. Numeric pairs
 * go through a chain of tests on the left value's type, where most branches convert the right
 * value to that type with Convert; the Int32 and Int64 tests need both sides of the same type. A
 * NaN on either floating side always pushes 0, with no flag consulted.
 */
using System;
namespace App.Vm
{
	/// <summary>
	/// CEQ instruction
	/// </summary>
	public class CompareEqualInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			StackValue right = vmContext.Stack.Pop();
			StackValue left = vmContext.Stack.Pop();
			// Unless both sides are numeric or Boolean, only the same reference, two nulls included,
			// compares equal; distinct objects with equal contents push 0.
			if (!(left.IsNumeric() || left.IsBoolean()) || !(right.IsNumeric() || right.IsBoolean()))
			{
				if (left.GetValue() == right.GetValue())
				{
					vmContext.Stack.Push(1);
				}
				else
				{
					vmContext.Stack.Push(0);
				}
			}
			else if (left.IsInt16())
			{
				// Convert checks range, so a right value outside Int16, such as 40000, throws
				// OverflowException rather than pushing 0.
				vmContext.Stack.Push((short)left.GetValue() == System.Convert.ToInt16(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsInt32() && right.IsInt32())
			{
				// Both sides are cast directly, so this needs right to be Int32 too; a mixed pair
				// falls through to the later tests.
				vmContext.Stack.Push((int)left.GetValue() == (int)right.GetValue() ? 1 : 0);
			}
			else if (left.IsInt64() && right.IsInt64())
			{
				vmContext.Stack.Push((long)left.GetValue() == (long)right.GetValue() ? 1 : 0);
			}
			else if (left.IsUInt16())
			{
				vmContext.Stack.Push((ushort)left.GetValue() == System.Convert.ToUInt16(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsUInt32())
			{
				vmContext.Stack.Push((uint)left.GetValue() == System.Convert.ToUInt32(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsUInt64())
			{
				vmContext.Stack.Push((ulong)left.GetValue() == System.Convert.ToUInt64(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsDouble())
			{
				// NaN equals nothing, itself included, so NaN against NaN pushes 0.
				if (double.IsNaN((double)left.GetValue()) || double.IsNaN(System.Convert.ToDouble(right.GetValue())))
				{
					vmContext.Stack.Push(0);
				}
				else
				{
					vmContext.Stack.Push((double)left.GetValue() == System.Convert.ToDouble(right.GetValue()) ? 1 : 0);
				}
			}
			else if (left.IsByte())
			{
				vmContext.Stack.Push((byte)left.GetValue() == System.Convert.ToByte(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsDecimal())
			{
				vmContext.Stack.Push((decimal)left.GetValue() == System.Convert.ToDecimal(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsSByte())
			{
				vmContext.Stack.Push((sbyte)left.GetValue() == System.Convert.ToSByte(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsSingle())
			{
				if (float.IsNaN((float)left.GetValue()) || float.IsNaN(System.Convert.ToSingle(right.GetValue())))
				{
					vmContext.Stack.Push(0);
				}
				else
				{
					vmContext.Stack.Push((float)left.GetValue() == System.Convert.ToSingle(right.GetValue()) ? 1 : 0);
				}
			}
			else if (left.IsChar())
			{
				vmContext.Stack.Push((char)left.GetValue() == System.Convert.ToChar(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsBoolean())
			{
				// Boolean values are compared as bytes, so true and true give 1.
				vmContext.Stack.Push(System.Convert.ToByte(left.GetValue()) == System.Convert.ToByte(right.GetValue()) ? 1 : 0);
			}
			else
			{
				// Reached by numeric or Boolean pairs that no earlier test caught; object ==
				// compares the two references, so equal numbers held in separate objects push 0.
				object leftValue = left.GetValue();
				object rightValue = right.GetValue();
				if (leftValue == rightValue)
				{
					vmContext.Stack.Push(1);
				}
				else
				{
					vmContext.Stack.Push(0);
				}
			}
			state = ExecutionState.Continue;
			// Pc moves on only after the result is pushed; this comparison never jumps.
			vmContext.Pc++;
		}
	}
}
