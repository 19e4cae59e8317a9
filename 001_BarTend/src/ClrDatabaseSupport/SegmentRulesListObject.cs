/*
 * Node of a singly linked list of segment rules, chained through nextObject, with parenthesis
 * counts and andOr.
 */
namespace ClrDatabaseSupport
{
	internal class SegmentRulesListObject
	{
		public Seagull.Data.SAPIDocFileClient.SimpleRule simpleRule;

		public Seagull.Data.SAPIDocFileClient.MultilineRule multilineRule;

		public int leftParens;

		public int rightParens;

		public int andOr;

		public SegmentRulesListObject nextObject;
	}
}
