/*
 * Pops a value and pushes it back when its runtime type is assignable to the type resolved from
 * the operand token; otherwise it pushes a null StackValue. In every case it then advances Pc by
 * one.
 */
namespace App.Vm
{
	/// <summary>
	/// ISINST instruction
	/// </summary>
	public class TypeCheckInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			object operand = instruction.Operand.GetValue();
			int typeToken = (int)operand;
			object value = vmContext.Stack.Pop().GetValue();
			// Null pushes null without resolving the token, so ResolveType runs only for non-null
			// values.
			if (value == null)
			{
				vmContext.Stack.Push(new StackValue(null));
			}
			else
			{
				System.Type valueType = value.GetType();
				System.Type targetType = ResolveType(typeToken);
				bool isAssignable = targetType.IsAssignableFrom(valueType);
				if (!isAssignable)
				{
					vmContext.Stack.Push(new StackValue(null));
				}
				else if (targetType.IsByRef)
				{
					vmContext.Stack.Push(value);
				}
				else
				{
					vmContext.Stack.Push(value);
				}
			}
			state = ExecutionState.Continue;
			vmContext.Pc = vmContext.Pc + 1;
		}
	}
}
