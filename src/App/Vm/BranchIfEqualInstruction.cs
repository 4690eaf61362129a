namespace App.Vm
{
	/// <summary>
	/// Branches to the operand target when the two values are not equal.
	/// </summary>
	public class BranchIfEqualInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		/// <summary>
		/// Jumps only when the values differ; equal values fall through to Pc + 1.
		/// </summary>
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			var right = vmContext.Stack.xu();
			var left = vmContext.Stack.xu();
			var result = false;
			if (left.yi())
			{
				result = (short)left.xz() == System.Convert.ToInt16(right.xz());
			}
			else if (left.yk())
			{
				result = (int)left.xz() == System.Convert.ToInt32(right.xz());
			}
			else if (left.yl())
			{
				result = (long)left.xz() == System.Convert.ToInt64(right.xz());
			}
			else if (left.yf())
			{
				result = (ushort)left.xz() == System.Convert.ToUInt16(right.xz());
			}
			else if (left.yg())
			{
				result = (uint)left.xz() == System.Convert.ToUInt32(right.xz());
			}
			else if (left.yh())
			{
				result = (ulong)left.xz() == System.Convert.ToUInt64(right.xz());
			}
			else if (left.yn())
			{
				// NaN compares unequal to everything, itself included, so it always takes the
				// jump.
				if (!double.IsNaN((double)left.xz()) && !double.IsNaN(System.Convert.ToDouble(right.xz())))
				{
					result = (double)left.xz() == System.Convert.ToDouble(right.xz());
				}
				else
				{
					result = false;
				}
			}
			else if (left.yd())
			{
				result = (byte)left.xz() == System.Convert.ToByte(right.xz());
			}
			else if (left.ym())
			{
				result = (decimal)left.xz() == System.Convert.ToDecimal(right.xz());
			}
			else if (left.ye())
			{
				result = (sbyte)left.xz() == System.Convert.ToSByte(right.xz());
			}
			else if (left.ys())
			{
				if (!float.IsNaN((float)left.xz()) && !float.IsNaN(System.Convert.ToSingle(right.xz())))
				{
					result = (float)left.xz() == System.Convert.ToSingle(right.xz());
				}
				else
				{
					result = false;
				}
			}
			else if (left.yo())
			{
				result = (char)left.xz() == System.Convert.ToChar(right.xz());
			}
			else
			{
				// Other kinds use object ==, a reference comparison, so two distinct objects with
				// equal contents count as different.
				result = left.xz() == right.xz();
			}
			if (!result)
			{
				int target = (int)instruction.Operand.xz();
				// The target operand goes through sr before being stored; it is not used as Pc
				// directly.
				int pc = vmContext.sr(target);
				vmContext.Pc = pc;
			}
			else
			{
				vmContext.Pc++;
			}
			state = ExecutionState.Continue;
		}
	}
}
