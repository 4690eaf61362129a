namespace App.Vm
{
	/// <summary>
	/// BLT instruction
	/// </summary>
	public class BranchIfLessThanInstruction : OpcodeHandler
	{
		/// <summary>
		/// The opcode name is the class name, so renaming the class changes it.
		/// </summary>
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			// The first xu result is the right operand and the second is the left; swapping them
			// reverses the test.
			var right = vmContext.Stack.xu();
			var left = vmContext.Stack.xu();
			var result = false;
			if (left.yi())
			{
				// Left must be boxed exactly as short or the unboxing cast throws; right is
				// converted, so a right of 40000 throws OverflowException.
				result = (short)left.xz() < System.Convert.ToInt16(right.xz());
			}
			else if (left.yk())
			{
				result = (int)left.xz() < System.Convert.ToInt32(right.xz());
			}
			else if (left.yl())
			{
				result = (long)left.xz() < System.Convert.ToInt64(right.xz());
			}
			else if (left.yf())
			{
				result = (ushort)left.xz() < System.Convert.ToUInt16(right.xz());
			}
			else if (left.yg())
			{
				result = (uint)left.xz() < System.Convert.ToUInt32(right.xz());
			}
			else if (left.yh())
			{
				result = (ulong)left.xz() < System.Convert.ToUInt64(right.xz());
			}
			else if (left.yn())
			{
				// A NaN on either side never branches.
				if (double.IsNaN((double)left.xz()) || double.IsNaN(System.Convert.ToDouble(right.xz())))
				{
					result = false;
				}
				else
				{
					result = (double)left.xz() < System.Convert.ToDouble(right.xz());
				}
			}
			else if (left.yd())
			{
				result = (byte)left.xz() < System.Convert.ToByte(right.xz());
			}
			else if (left.ym())
			{
				result = (decimal)left.xz() < System.Convert.ToDecimal(right.xz());
			}
			else if (left.ye())
			{
				result = (sbyte)left.xz() < System.Convert.ToSByte(right.xz());
			}
			else if (left.ys())
			{
				if (float.IsNaN((float)left.xz()) || float.IsNaN(System.Convert.ToSingle(right.xz())))
				{
					result = false;
				}
				else
				{
					result = (float)left.xz() < System.Convert.ToSingle(right.xz());
				}
			}
			else if (left.yo())
			{
				result = (char)left.xz() < System.Convert.ToChar(right.xz());
			}
			else
			{
				// Any other left kind throws rather than falling through.
				throw new System.InvalidOperationException("what is this?");
			}
			if (result)
			{
				int target = (int)instruction.Operand.xz();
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
