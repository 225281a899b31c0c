/*
 * Gives static entry points for SubSonic Select, Insert and Delete builders, each bound to the
 * CmsDb provider, which is looked up once when the class is first used. Update is the exception:
 * it takes its table, and through it its provider, from the schema of a newly constructed T.
 */
using System;
using SubSonic;

namespace RalvoLio.Data
{
    /// <summary>
    /// Starts the queries of the CmsDb provider.
    /// </summary>
    public static class DB
    {
        public static DataProvider _provider = DataService.Providers["CmsDb"];

        public static Select Select()
        {
            return new Select(_provider);
        }

        public static Select Select(params string[] columns)
        {
            return new Select(_provider, columns);
        }

        public static Select Select(params Aggregate[] aggregates)
        {
            return new Select(_provider, aggregates);
        }

        public static Insert Insert()
        {
            return new Insert(_provider);
        }

        public static Update Update<T>() where T : RecordBase, new()
        {
            // A throwaway T is created only to reach its schema, so T's constructor, with its
            // schema setup, runs on each call.
            return new Update(new T().GetSchema());
        }

        public static Delete Delete()
        {
            return new Delete(_provider);
        }
    }
}
