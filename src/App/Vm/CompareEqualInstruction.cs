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
			StackValue right = vmContext.Stack.xu();
			StackValue left = vmContext.Stack.xu();
			// Unless both sides are yt or yp, only two nulls compare equal; any other pair, even
			// equal non-null objects, pushes 0.
			if (!(left.yt() || left.yp()) || !(right.yt() || right.yp()))
			{
				if (left.xz() == null && right.xz() == null)
				{
					vmContext.Stack.xr((object)1);
				}
				else
				{
					vmContext.Stack.xr((object)0);
				}
			}
			else if (left.yi())
			{
				// Right is converted to short, so an out-of-range right such as 40000 throws
				// OverflowException.
				vmContext.Stack.xr((object)((short)left.xz() == System.Convert.ToInt16(right.xz()) ? 1 : 0));
			}
			else if (left.yk() && right.yk())
			{
				// Both sides are cast directly, so this needs right to be yk too; a mixed pair
				// falls through to the later tests.
				vmContext.Stack.xr((object)((int)left.xz() == (int)right.xz() ? 1 : 0));
			}
			else if (left.yl() && right.yl())
			{
				vmContext.Stack.xr((object)((long)left.xz() == (long)right.xz() ? 1 : 0));
			}
			else if (left.yf())
			{
				vmContext.Stack.xr((object)((ushort)left.xz() == System.Convert.ToUInt16(right.xz()) ? 1 : 0));
			}
			else if (left.yg())
			{
				vmContext.Stack.xr((object)((uint)left.xz() == System.Convert.ToUInt32(right.xz()) ? 1 : 0));
			}
			else if (left.yh())
			{
				vmContext.Stack.xr((object)((ulong)left.xz() == System.Convert.ToUInt64(right.xz()) ? 1 : 0));
			}
			else if (left.yn())
			{
				// NaN on either side pushes 0, so NaN never equals itself.
				if (double.IsNaN((double)left.xz()) || double.IsNaN(System.Convert.ToDouble(right.xz())))
				{
					vmContext.Stack.xr((object)0);
				}
				else
				{
					vmContext.Stack.xr((object)((double)left.xz() == System.Convert.ToDouble(right.xz()) ? 1 : 0));
				}
			}
			else if (left.yd())
			{
				vmContext.Stack.xr((object)((byte)left.xz() == System.Convert.ToByte(right.xz()) ? 1 : 0));
			}
			else if (left.ym())
			{
				vmContext.Stack.xr((object)((decimal)left.xz() == System.Convert.ToDecimal(right.xz()) ? 1 : 0));
			}
			else if (left.ye())
			{
				vmContext.Stack.xr((object)((sbyte)left.xz() == System.Convert.ToSByte(right.xz()) ? 1 : 0));
			}
			else if (left.ys())
			{
				if (float.IsNaN((float)left.xz()) || float.IsNaN(System.Convert.ToSingle(right.xz())))
				{
					vmContext.Stack.xr((object)0);
				}
				else
				{
					vmContext.Stack.xr((object)((float)left.xz() == System.Convert.ToSingle(right.xz()) ? 1 : 0));
				}
			}
			else if (left.yo())
			{
				vmContext.Stack.xr((object)((char)left.xz() == System.Convert.ToChar(right.xz()) ? 1 : 0));
			}
			else if (left.yp())
			{
				// yp values are compared as bytes, so true and true give 1.
				vmContext.Stack.xr((object)(System.Convert.ToByte(left.xz()) == System.Convert.ToByte(right.xz()) ? 1 : 0));
			}
			else
			{
				object leftValue = left.xz();
				object rightValue = right.xz();
				// Reference comparison: distinct boxes holding equal values push 0.
				if (leftValue == rightValue)
				{
					vmContext.Stack.xr((object)1);
				}
				else
				{
					vmContext.Stack.xr((object)0);
				}
			}
			state = ExecutionState.Continue;
			vmContext.Pc++;
		}
	}
}
