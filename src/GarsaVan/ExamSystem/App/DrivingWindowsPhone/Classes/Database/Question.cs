/*
 * Loads exam questions from SQLite and picks random sets of them. The random-selection methods
 * return only IDs, or pairs of ID and question type packed into FakeDataContainer. The overloads
 * that take IDs turn such lists back into rows. Randomness comes from SQLite's ORDER BY Random()
 * with LIMIT, so each call can return a different selection, and no seed or state is kept. Every
 * method opens and disposes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database
{
    public class Question : IDatabase<EntityModel.Question>
    {
        public IEnumerable<EntityModel.Question> GetList ()
        {
            throw new NotImplementedException ();
        }

        public EntityModel.Question Load (object id)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                string sql = "select * from Question where ID = ?";
                // Returns null when no question has this ID.
                return conn.Query<EntityModel.Question> (sql, id).SingleOrDefault ();
            }
        }

        public int Add (EntityModel.Question entity)
        {
            throw new NotImplementedException ();
        }

        public int Update (EntityModel.Question entity)
        {
            throw new NotImplementedException ();
        }

        public int Delete (object id)
        {
            throw new NotImplementedException ();
        }

        public IEnumerable<EntityModel.Question> GetList (IEnumerable<int> questionsID)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                List<string> cols = new List<string> ();
                foreach (var id in questionsID) {
                    cols.Add (id.ToString ());
                }
                // The IDs are joined into literal text: 3, 7 and 9 become "3,7,9", which gives
                // where ID in (3,7,9). As ints, they hold only digits and a minus sign.
                var limitSql = string.Join (",", cols.ToArray ());
                string sql = $"select * from Question where ID in ({limitSql})";
                // Rows come back in no guaranteed order, not the order of questionsID. A repeated
                // ID yields its row only once.
                return conn.Query<EntityModel.Question> (sql).ToList ();
            }
        }

        /// <summary>
        /// 根据科目版本ID随机选题，返回指定数量的题目ID
        /// </summary>
        /// <param name="subjectVersionID">科目版本ID</param>
        /// <param name="topNumber">要随机显示的记录数</param>
        /// <returns>题目ID集合</returns>
        public IEnumerable<int> GetQuestionsID (int subjectVersionID, int topNumber)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                // Random() shuffles all questions of the subject version and Limit keeps the first
                // topNumber. If fewer exist, all of them are returned; a negative topNumber means
                // no limit in SQLite.
                string sql = "select * from Question where SubjectVersionID = ? order by Random() Limit ?";

                var list = conn.Query<EntityModel.Question> (sql, subjectVersionID, topNumber);
                List<int> questionsID = new List<int> ();
                foreach (var entity in list) {
                    // Only IDs leave this method; the full rows can be reloaded through
                    // GetList(IEnumerable<int>).
                    questionsID.Add (entity.ID);
                }
                return questionsID.AsEnumerable ();
            }
        }

        /// <summary>
        /// 根据科目版本ID和分类ID随机选题，返回指定数量的题目ID
        /// </summary>
        /// <param name="subjectVersionID">科目版本ID</param>
        /// <param name="categoryTypeID">题目分类ID</param>
        /// <param name="topNumber">要随机显示的记录数</param>
        /// <returns>题目ID集合</returns>
        public IEnumerable<int> GetQuestionsID (int subjectVersionID, int categoryTypeID, int topNumber)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                // The subquery finds every category of the given category type, and the join keeps
                // questions mapped to any of them. A question linked to several such categories
                // yields one row per link, so its ID can appear more than once in the result.
                string sql =
                    @"select q.* from Question as q inner join QuestionMapping as qm on q.ID = qm.QuestionID where q.SubjectVersionID = ? and qm.CategoryID in (select ID from Category where CategoryTypeID = ?) order by Random() Limit ?";
                return conn.Query<EntityModel.Question> (sql, subjectVersionID, categoryTypeID, topNumber).Select (q => q.ID).ToList ();
            }
        }

        /// <summary>
        /// 根据分类ID随机选题，返回指定数量的ID、题型ID列表
        /// </summary>
        /// <param name="categoryTypeID">题目分类ID</param>
        /// <param name="topNumber">要随机显示的记录数</param>
        /// <returns>题目ID、题型ID列表</returns>
        public IList<FakeDataContainer> GetQuestionsIDAndTypeID (int categoryTypeID, int topNumber)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                // Unlike the overload above, no subject-version filter is applied. The columns are
                // aliased C1, C2 and C3 so sqlite-net maps them by name onto FakeDataContainer: C1
                // is the question ID, C2 the question type ID, and C3 always an empty string.
                string sql =
                    @"select q.ID as 'C1',q.QuestionTypeID as 'C2','' as 'C3' from Question as q inner join QuestionMapping as qm on q.ID = qm.QuestionID where qm.CategoryID in (select ID from Category where CategoryTypeID = ?) order by Random() Limit ?";
                return conn.Query<FakeDataContainer> (sql, categoryTypeID, topNumber).ToList ();
            }
        }

        /// <summary>
        /// 根据题目ID集合，返回ID和题型ID列表
        /// </summary>
        /// <param name="questionsID">题目ID集合</param>
        /// <returns>题目ID、题型ID列表</returns>
        public IList<FakeDataContainer> GetQuestionsIDAndTypeID (IEnumerable<int> questionsID)
        {
            using (var conn = DatabaseHelper.GetSQLiteConnection ()) {
                // Same column shape as above, for a given set of IDs. string.Join turns [4, 8]
                // into "4,8", and the result order does not follow the input order.
                var sql =
                    $@"select q.ID as 'C1',q.QuestionTypeID as 'C2','' as 'C3' from Question as q where ID in ({
                            string.Join (",", questionsID)
                        })";
                return conn.Query<FakeDataContainer> (sql).ToList ();
            }
        }
    }
}
