// Stand-in for MonoMod's IL editing, on a real Mono.Cecil body.
using System;
using System.Collections.Generic;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace MonoMod.Cil;

public class ILContext
{
    public delegate void Manipulator(ILContext il);

    static readonly TypeReference type = new TypeReference("System", "Object", null, null);
    public MethodBody Body { get; } = new MethodDefinition("", 0, type).Body;

    // The game's IL can't be had: the body is as many Nops and locals as the hooks need.
    public ILContext(int instructions, int variables)
    {
        for (int i = 0; i < instructions; i++) Body.Instructions.Add(Instruction.Create(OpCodes.Nop));
        for (int i = 0; i < variables; i++) Body.Variables.Add(new VariableDefinition(type));
    }

    // In place of the runtime that compiles a patched body: loads gather arguments; a call invokes
    // its delegate and writes back what was loaded by address.
    public void Run(object self, object[] locals)
    {
        var args = new List<object>();
        var byAddress = new Dictionary<int, int>();
        foreach (var instruction in Body.Instructions)
        {
            var code = instruction.OpCode.Code;
            var local = instruction.Operand is VariableDefinition variable ? variable.Index : code - Code.Ldloc_0;
            if (code == Code.Ldarg_0) args.Add(self);
            else if (code == Code.Ldloc_S || code == Code.Ldloca_S || code >= Code.Ldloc_0 && code <= Code.Ldloc_3)
            {
                if (code == Code.Ldloca_S) byAddress[args.Count] = local;
                args.Add(locals[local]);
            }
            else if (instruction.Operand is Delegate method)
            {
                var values = args.ToArray();
                method.DynamicInvoke(values);
                foreach (var pair in byAddress) locals[pair.Value] = values[pair.Key];
                args.Clear();
                byAddress.Clear();
            }
        }
    }
}

public class ILCursor
{
    int index;
    public MethodBody Body { get; }
    public ILCursor(ILContext il) => Body = il.Body;
    public ILCursor Goto(int index) { this.index = index; return this; }

    public void RemoveRange(int count) { while (count-- > 0) Body.Instructions.RemoveAt(index); }

    public void Emit(OpCode opcode, object operand = null)
    {
        var instruction = Instruction.Create(OpCodes.Nop);
        instruction.OpCode = opcode;
        instruction.Operand = operand;
        Body.Instructions.Insert(index++, instruction);
    }

    public void EmitDelegate<T>(T method) where T : Delegate => Emit(OpCodes.Call, method);
}
