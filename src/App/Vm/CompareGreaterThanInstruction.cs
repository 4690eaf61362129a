/*
 * Pops two values, pushes 1 when left is greater than right and 0 otherwise, and advances Pc by
 * one. Non-numeric pairs use a null-first ordering. Numeric pairs go through a chain of tests on
 * the left value's type that mostly converts the right value to that type, and Boolean values
 * compare as bytes. When either side is a floating NaN, the instruction's flag bit with value 4
 * decides the result instead of the comparison.
 */
namespace App.Vm
{
	/// <summary>
	/// CGT instruction
	/// </summary>
	public class CompareGreaterThanInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			var right = vmContext.Stack.Pop();
			var left = vmContext.Stack.Pop();
			// Unless both sides are numeric or Boolean, null sorts below everything: non-null over null
			// pushes 1, and every other pair, both null or both non-null, pushes 0.
			if (!(left.IsNumeric() || left.IsBoolean()) || !(right.IsNumeric() || right.IsBoolean()))
			{
				if (left.GetValue() == null && right.GetValue() != null)
				{
					vmContext.Stack.Push(0);
				}
				else if (left.GetValue() != null && right.GetValue() == null)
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
				// Convert checks range, so a right value that does not fit Int16 throws
				// OverflowException.
				vmContext.Stack.Push((short)left.GetValue() > System.Convert.ToInt16(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsInt32() && right.IsInt32())
			{
				// Both sides are cast directly, so a pair where only one side is Int32 or Int64 skips
				// these tests and meets the later ones.
				vmContext.Stack.Push((int)left.GetValue() > (int)right.GetValue() ? 1 : 0);
			}
			else if (left.IsInt64() && right.IsInt64())
			{
				vmContext.Stack.Push((long)left.GetValue() > (long)right.GetValue() ? 1 : 0);
			}
			else if (left.IsUInt16())
			{
				vmContext.Stack.Push((ushort)left.GetValue() > System.Convert.ToUInt16(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsUInt32())
			{
				vmContext.Stack.Push((uint)left.GetValue() > System.Convert.ToUInt32(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsUInt64())
			{
				vmContext.Stack.Push((ulong)left.GetValue() > System.Convert.ToUInt64(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsDouble())
			{
				// A comparison with NaN is false, so the flag decides instead: with bit 4 set in
				// Flags, 2.0 against NaN pushes 1; without it, the push is 0.
				if (double.IsNaN((double)left.GetValue()) || double.IsNaN(System.Convert.ToDouble(right.GetValue())))
				{
					if ((instruction.Flags & 4u) != 0u)
					{
						vmContext.Stack.Push(1);
					}
					else
					{
						vmContext.Stack.Push(0);
					}
				}
				else
				{
					// Without NaN the plain test applies: 3.5 against an integer 2 converts 2 to
					// 2.0 and pushes 1.
					vmContext.Stack.Push((double)left.GetValue() > System.Convert.ToDouble(right.GetValue()) ? 1 : 0);
				}
			}
			else if (left.IsByte())
			{
				vmContext.Stack.Push((byte)left.GetValue() > System.Convert.ToByte(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsDecimal())
			{
				vmContext.Stack.Push((decimal)left.GetValue() > System.Convert.ToDecimal(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsSByte())
			{
				vmContext.Stack.Push((sbyte)left.GetValue() > System.Convert.ToSByte(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsSingle())
			{
				if (float.IsNaN((float)left.GetValue()) || float.IsNaN(System.Convert.ToSingle(right.GetValue())))
				{
					if ((instruction.Flags & 4u) != 0u)
					{
						vmContext.Stack.Push(1);
					}
					else
					{
						vmContext.Stack.Push(0);
					}
				}
				else
				{
					vmContext.Stack.Push((float)left.GetValue() > System.Convert.ToSingle(right.GetValue()) ? 1 : 0);
				}
			}
			else if (left.IsChar())
			{
				vmContext.Stack.Push((char)left.GetValue() > System.Convert.ToChar(right.GetValue()) ? 1 : 0);
			}
			else if (left.IsBoolean())
			{
				// Boolean values compare as bytes, so true over false pushes 1.
				vmContext.Stack.Push(System.Convert.ToByte(left.GetValue()) > System.Convert.ToByte(right.GetValue()) ? 1 : 0);
			}
			else
			{
				// Numeric or Boolean pairs that no test above caught push 0 rather than throwing.
				vmContext.Stack.Push(0);
			}
			state = ExecutionState.Continue;
			// The result is already on the stack when Pc moves; this instruction never jumps.
			vmContext.Pc++;
		}
	}
}
