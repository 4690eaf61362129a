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
			var right = vmContext.Stack.xu();
			var left = vmContext.Stack.xu();
			// Unless both sides are yt or yp, null sorts below everything: non-null over null
			// pushes 1, and every other pair, both null or both non-null, pushes 0.
			if (!(left.yt() || left.yp()) || !(right.yt() || right.yp()))
			{
				if (left.xz() == null && right.xz() != null)
				{
					vmContext.Stack.xr((object)0);
				}
				else if (left.xz() != null && right.xz() == null)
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
				vmContext.Stack.xr((object)((short)left.xz() > System.Convert.ToInt16(right.xz()) ? 1 : 0));
			}
			else if (left.yk() && right.yk())
			{
				// Both sides are cast directly, so a pair where only one side is yk or yl skips
				// these tests and meets the later ones.
				vmContext.Stack.xr((object)((int)left.xz() > (int)right.xz() ? 1 : 0));
			}
			else if (left.yl() && right.yl())
			{
				vmContext.Stack.xr((object)((long)left.xz() > (long)right.xz() ? 1 : 0));
			}
			else if (left.yf())
			{
				vmContext.Stack.xr((object)((ushort)left.xz() > System.Convert.ToUInt16(right.xz()) ? 1 : 0));
			}
			else if (left.yg())
			{
				vmContext.Stack.xr((object)((uint)left.xz() > System.Convert.ToUInt32(right.xz()) ? 1 : 0));
			}
			else if (left.yh())
			{
				vmContext.Stack.xr((object)((ulong)left.xz() > System.Convert.ToUInt64(right.xz()) ? 1 : 0));
			}
			else if (left.yn())
			{
				if (double.IsNaN((double)left.xz()) || double.IsNaN(System.Convert.ToDouble(right.xz())))
				{
					// Flag bit 4 makes an unordered compare with NaN push 1; without it NaN pushes
					// 0.
					if ((instruction.Flags & 4u) != 0u)
					{
						vmContext.Stack.xr((object)1);
					}
					else
					{
						vmContext.Stack.xr((object)0);
					}
				}
				else
				{
					vmContext.Stack.xr((object)((double)left.xz() > System.Convert.ToDouble(right.xz()) ? 1 : 0));
				}
			}
			else if (left.yd())
			{
				vmContext.Stack.xr((object)((byte)left.xz() > System.Convert.ToByte(right.xz()) ? 1 : 0));
			}
			else if (left.ym())
			{
				vmContext.Stack.xr((object)((decimal)left.xz() > System.Convert.ToDecimal(right.xz()) ? 1 : 0));
			}
			else if (left.ye())
			{
				vmContext.Stack.xr((object)((sbyte)left.xz() > System.Convert.ToSByte(right.xz()) ? 1 : 0));
			}
			else if (left.ys())
			{
				if (float.IsNaN((float)left.xz()) || float.IsNaN(System.Convert.ToSingle(right.xz())))
				{
					if ((instruction.Flags & 4u) != 0u)
					{
						vmContext.Stack.xr((object)1);
					}
					else
					{
						vmContext.Stack.xr((object)0);
					}
				}
				else
				{
					vmContext.Stack.xr((object)((float)left.xz() > System.Convert.ToSingle(right.xz()) ? 1 : 0));
				}
			}
			else if (left.yo())
			{
				vmContext.Stack.xr((object)((char)left.xz() > System.Convert.ToChar(right.xz()) ? 1 : 0));
			}
			else if (left.yp())
			{
				// yp values compare as bytes, so true over false pushes 1.
				vmContext.Stack.xr((object)(System.Convert.ToByte(left.xz()) > System.Convert.ToByte(right.xz()) ? 1 : 0));
			}
			else
			{
				// Any remaining kind pushes 0.
				vmContext.Stack.xr((object)0);
			}
			state = ExecutionState.Continue;
			// Every path pushes exactly one value and advances Pc by one; nothing here branches.
			vmContext.Pc++;
		}
	}
}
