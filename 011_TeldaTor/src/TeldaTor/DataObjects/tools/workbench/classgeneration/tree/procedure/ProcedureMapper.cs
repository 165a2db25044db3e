/*
 * Finds which of the available stored procedures could serve a required procedure for a given
 * operation, and maps the required parameters onto one of them. Candidates are computed once and
 * cached. Each candidate needs at least as many parameters as required and enough parameters of
 * every required SQL type, and the survivors are ordered by fewest extra parameters, then by name
 * closeness. CalculateMapping uses the top candidate when no procedure is given, and pairs each
 * required parameter with the closest-named unused parameter of the same type.
 */
using System;
using System.Collections.Generic;
using TeldaTor.Relational.metadata;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure
{	
	internal class ProcedureMapper
	{
		private RelationalProcedure requiredProcedure;
		private IList<ProcedureNode> availableProcs;
		private ProcedureMapping.Operation operation;
		private IList<ProcedureNode> candidateProcs;

		internal ProcedureMapper(RelationalProcedure requiredProcedure, ProcedureMapping.Operation operation, IEnumerable<ProcedureNode> availableProcs)
		{
			this.requiredProcedure = requiredProcedure;
			this.operation = operation;
			// The sequence is copied into a list so it can be counted and enumerated again later.
			this.availableProcs = new List<ProcedureNode>(availableProcs);
		}

		/// <summary>
		/// If calculation throws, this returns false with a null list and clears the cache so a
		/// later call retries. Otherwise it returns the cached list, which may be empty.
		/// </summary>
		internal bool GetCandidateProcedures(out IList<ProcedureNode> _candidateProcs)
		{
			bool retValue = true;
			try
			{
				if (candidateProcs == null)
					CalculateCandidateProcedures();

				_candidateProcs = candidateProcs;
			}
			catch(Exception)
			{
				_candidateProcs = null;
				candidateProcs = null;
				retValue = false;
			}

			return retValue;
		}


		private void CalculateCandidateProcedures()
		{
			// The list is created before the early return, so a required procedure without
			// parameters yields an empty, cached candidate list rather than null.
			candidateProcs = new List<ProcedureNode>(availableProcs.Count);

			// Don't bother if the required procedure has no parameters
			//
			if (requiredProcedure.ParameterDefinitions.Length == 0)
				return;

			// Try to find those that can be adapted to our needs.
			//
			List<Candidate> adaptables = new List<Candidate>(availableProcs.Count);
			Candidate candidate;
			foreach (ProcedureNode actualProc in availableProcs)
			{
				candidate = null;
				if (CanMap(actualProc, out candidate))
					adaptables.Add(candidate);
			}

			// Sort the result.
			//
			adaptables.Sort(new CandidateComparer(requiredProcedure));

			// Copy result
			//
			foreach (Candidate adaptableCandidate in adaptables)
				candidateProcs.Add(adaptableCandidate.procedure);
		}

		private bool CanMap(ProcedureNode candidateProc, out Candidate candidate)
		{
			// We're interested in:
			// 1. Candidates that have all the required parameters +- some additional parameters.
			//
			int paramsRequired = requiredProcedure.ParameterDefinitions.Length;
			// Old-value parameters count toward the required total only for UPDATE.
			if (operation == ProcedureMapping.Operation.UPDATE)
				paramsRequired += requiredProcedure.ParameterDefinitionsOld.Length;
			int paramsDiff = candidateProc.Procedure.ParameterDefinitions.Length - paramsRequired;
			candidate = new Candidate(paramsDiff, candidateProc);
			// A negative difference means the candidate has too few parameters; the Candidate is
			// assigned anyway because out parameters must be set.
			if (paramsDiff < 0)
				return false;

			// 2. Candidates that can provide all required param types
			//
			Dictionary<string, int> typeCounts = new Dictionary<string, int>(paramsRequired);
			// Example: required types int, int, varchar give counts {int: 2, varchar: 1}, so a
			// candidate then needs at least two int and one varchar parameter in its type map.
			foreach (RelationalProcedureParameter param in requiredProcedure.ParameterDefinitions)
			{
				int typeCount = 0;
				typeCounts.TryGetValue(param.sqlType, out typeCount);
				typeCounts[param.sqlType] = ++typeCount;
			}
			foreach (RelationalProcedureParameter paramOld in requiredProcedure.ParameterDefinitionsOld)
			{
				int typeCount = 0;
				typeCounts.TryGetValue(paramOld.sqlType, out typeCount);
				typeCounts[paramOld.sqlType] = ++typeCount;
			}

			IDictionary<string, IList<RelationalProcedureParameter>> paramList = candidateProc.TypeParamListMap;
			foreach (string type in typeCounts.Keys)
			{
				int requiredTypeCount = typeCounts[type];
				IList<RelationalProcedureParameter> paramsOfCandidateType;
				if (!paramList.TryGetValue(type, out paramsOfCandidateType))
					return false;
				if (paramsOfCandidateType.Count < requiredTypeCount)
					return false;
			}

			return true;
		}

		[System.Diagnostics.DebuggerDisplay("{procedure.Name} : {paramDiff}")]
		private class Candidate
		{
			public ProcedureNode procedure;
			public int paramDiff;

			public Candidate(int paramDiff, ProcedureNode procedure)
			{
				this.paramDiff = paramDiff;
				this.procedure = procedure;
			}
		}

		private class CandidateComparer : IComparer<Candidate>
		{
			private RelationalProcedure requiredProcedure;

			public CandidateComparer(RelationalProcedure requiredProcedure)
			{
				this.requiredProcedure = requiredProcedure;
			}

			#region IComparer<Candidate> Members

			/// <summary>
			/// Fewer extra parameters sort first. On a tie, the procedure whose name compares
			/// closest to the required canonical name wins, with 0 meaning an equal name.
			/// </summary>
			public int Compare(Candidate x, Candidate y)
			{
				if (x.paramDiff == y.paramDiff)
				{
					string requiredName = requiredProcedure.getCanonicName();
					int diffX = Math.Abs(String.CompareOrdinal(x.procedure.Name, requiredName));
					int diffY = Math.Abs(String.CompareOrdinal(y.procedure.Name, requiredName));
					return diffX-diffY;
				}
				return x.paramDiff - y.paramDiff;
			}

			#endregion
		}

		/// <summary>
		/// Clears parameterMapping first. Returns the procedure used, or null when none was given
		/// and no candidate exists, or when mapping throws.
		/// </summary>
		public ProcedureNode CalculateMapping(ProcedureNode procedureToMap, Dictionary<RelationalProcedureParameter, RelationalProcedureParameter> parameterMapping)
		{
			ProcedureNode retProcNode = procedureToMap;
			parameterMapping.Clear();
			if (retProcNode == null)
			{
				// Find first candidate
				//
				IList<ProcedureNode> candidates;
				if (!GetCandidateProcedures(out candidates) || candidates.Count == 0)
					return retProcNode;
				// The "best" candidate is the first in the list
				retProcNode = candidates[0];
			}
			try
			{
				IDictionary<string, IList<RelationalProcedureParameter>> availableMap = retProcNode.TypeParamListMap;
				IDictionary<string, IList<RelationalProcedureParameter>> unusedMap = new Dictionary<string, IList<RelationalProcedureParameter>>();

				foreach (RelationalProcedureParameter param in requiredProcedure.ParameterDefinitions)
				{
					IList<RelationalProcedureParameter> current;
					// Leftovers from an earlier match of the same type take precedence over the
					// full type list, so a parameter already picked is not offered again. Example:
					// with int parameters A, B, C and two required int parameters, the first takes
					// the closest, say B, and unusedMap keeps [A, C] for the second.
					if (unusedMap.TryGetValue(param.sqlType, out current) || availableMap.TryGetValue(param.sqlType, out current))
					{
						List<RelationalProcedureParameter> candidates = new List<RelationalProcedureParameter>(current);
						// Sort the candidates
						candidates.Sort(new ParameterComparer(param));
						// The best candidate is the first in the list
						parameterMapping[param] = candidates[0];
						// Remove the candidate from the list of parameters we can use.
						candidates.RemoveAt(0);
						// Mark the left over parameters as available for the next match.
						unusedMap[param.sqlType] = candidates;
					}
				}
				// Old-value parameters share unusedMap with the current ones, so they draw only on
				// what the first loop left. A required type with no match is simply left out of
				// the mapping.
				foreach (RelationalProcedureParameter paramOld in requiredProcedure.ParameterDefinitionsOld)
				{
					IList<RelationalProcedureParameter> current;
					if (unusedMap.TryGetValue(paramOld.sqlType, out current) || availableMap.TryGetValue(paramOld.sqlType, out current))
					{
						List<RelationalProcedureParameter> candidates = new List<RelationalProcedureParameter>(current);
						// Sort the candidates
						candidates.Sort(new ParameterComparer(paramOld));
						// The best candidate is the first in the list
						parameterMapping[paramOld] = candidates[0];
						// Remove the candidate from the list of parameters we can use.
						candidates.RemoveAt(0);
						// Mark the left over parameters as available for the next match.
						unusedMap[paramOld.sqlType] = candidates;
					}
				}
			}
			catch (Exception)
			{
				// When more parameters of one type are required than the procedure has, an emptied
				// leftover list makes candidates[0] throw, and that case ends here with null and
				// an empty mapping.
				retProcNode = null;
				parameterMapping.Clear();
			}
			return retProcNode;
		}
	}
}
