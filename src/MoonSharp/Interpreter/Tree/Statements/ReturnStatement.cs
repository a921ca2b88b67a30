/*
 * Represents a return statement, built either from a given expression or by parsing tokens, and
 * compiles it to a Ret instruction.
 */
using System;
using System.Collections.Generic;
using MoonSharp.Interpreter.DataStructs;
using MoonSharp.Interpreter.Execution;
using MoonSharp.Interpreter.Execution.VM;
using MoonSharp.Interpreter.Tree.Expressions;
using MoonSharp.Interpreter.Debugging;

namespace MoonSharp.Interpreter.Tree.Statements {
	internal class ReturnStatement : Statement {
		Expression m_Expression;
		SourceRef m_Ref;

		public ReturnStatement(ScriptLoadingContext lcontext, Expression e, SourceRef sref)
			: base(lcontext) {
			m_Expression = e;
			m_Ref = sref;
			lcontext.Source.Refs.Add(sref);
		}

		public ReturnStatement(ScriptLoadingContext lcontext)
			: base(lcontext) {
			Token head = lcontext.Lexer.Current;

			lcontext.Lexer.Next();

			Token current = lcontext.Lexer.Current;

			// A bare return is one followed by a block end or a semicolon, e.g. 'return end', so
			// no expression is parsed.
			if (current.IsEndOfBlock() || current.Type == TokenType.SemiColon) {
				m_Expression = null;
				m_Ref = head.GetSourceRef(true);
			} else {
				List<Expression> exps = Expression.ExprList(lcontext);
				// Several values, as in 'return a, b', are kept as one list expression, which is
				// why Compile emits Ret with a count of 1.
				m_Expression = new ExprListExpression(exps, lcontext);
				m_Ref = head.GetSourceRefUpTo(lcontext.Lexer.Current, true);
			}

			lcontext.Source.Refs.Add(m_Ref);
		}

		public override void Compile(ByteCode bc) {
			using (bc.EnterSource(m_Ref)) {
				if (m_Expression != null) {
					m_Expression.Compile(bc);
					bc.Emit_Ret(1);
				} else {
					bc.Emit_Ret(0);
				}
			}
		}
	}
}
