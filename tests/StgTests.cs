using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using beltatra.Cfg.Helpers;
using beltatra.Stg;
using obveza.Tools;
using syvelio.Ufebs;
using obveza.Ufebs.Enums;
using Xunit;

namespace beltatra.Tests
{
    /// <summary>
    /// The storages as the start builds them: BeltatraStg.Create from the shipped storage.desc
    /// (StgFile loaded by name), the shadow storages and the Init calls, then Done. Each test
    /// starts from an empty Root\Stg.
    /// </summary>
    public class StgTests : IDisposable
    {
        public StgTests()
        {
            var root = CfgStgRoot.Ensure();
            if (Directory.Exists(Path.Combine(root, "Stg")))
                Directory.Delete(Path.Combine(root, "Stg"), true);
            AdminEnv.OpenStorages();
        }

        public void Dispose() => BeltatraStg.Done(null);

        private static void Restart()
        {
            BeltatraStg.Done(null);
            AdminEnv.OpenStorages();
        }

        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        private static StorageAttributes Ed(IStorage storage, string no, DocState state)
        {
            var attributes = storage.CreateAttributes();
            attributes.EDAuthor = "4525000000";
            attributes.EDDate = "2025-03-14";
            attributes.EDNo = no;
            attributes.DocType = DocTypes.ED501;
            attributes.State = state;
            attributes.FileName = "ed" + no + ".xml";
            return attributes;
        }

        private static string Insert(IStorageForGui storage, string no, DocState state = DocState.ProcessReady)
        {
            var id = storage.Insert(Encoding.ASCII.GetBytes("<ED501 EDNo=\"" + no + "\"/>"), Ed(storage, no, state));
            WaitFor(() => storage.DoesExist(id));
            return id;
        }

        // One document through the input storage: inserted with its attributes and data, selected,
        // its state updated by the gates, found by a filter, deleted; the screens hear each change.
        [Fact]
        public void ADocumentIsInsertedSelectedUpdatedFoundAndDeletedWithItsEvents()
        {
            var input = BeltatraStg.Storages.Input;
            var changes = new ConcurrentQueue<string>();
            var inserted = 0;
            input.OnChanged += (s, e) => { for (var i = 0; i < e.Keys.Length; i++) changes.Enqueue(e.States[i] + ":" + e.Keys[i]); };
            input.OnInserted += () => Interlocked.Increment(ref inserted);

            var id = Insert(input, "800000001");

            Assert.True(input.Select(id, out var data, out var attributes));
            Assert.Equal("<ED501 EDNo=\"800000001\"/>", Encoding.ASCII.GetString(data));
            Assert.Equal(("4525000000", "800000001", DocTypes.ED501, DocState.ProcessReady),
                (attributes.EDAuthor, attributes.EDNo, attributes.DocType, attributes.State));
            Assert.Equal(obveza.Tools.UserTools.UserTools.CurrentUserName, attributes.UserName);
            Assert.True(File.Exists(BeltatraStg.GateStorages.Input.GetDataFilename(id)));

            Assert.True(BeltatraStg.GateStorages.Input.UpdateState(id, DocState.Transmitted));
            WaitFor(() => { input.SelectAttributes(id, out var a); return a.State == DocState.Transmitted; });
            Assert.Equal(new[] { id }, input.Find(new FilterAttributes(DocState.Transmitted)));
            Assert.Equal(new[] { id }, input.Find(new FilterAttributes(StorageAttribute.EDNo, "800000001")));
            Assert.Empty(input.Find(new FilterAttributes(DocState.ProcessReady)));

            input.Delete(id);
            WaitFor(() => !input.DoesExist(id));
            Assert.False(File.Exists(BeltatraStg.GateStorages.Input.GetDataFilename(id)));
            WaitFor(() => changes.Count >= 3);
            Assert.Equal(new[] { "c:" + id, "u:" + id, "d:" + id }, changes.Where(c => c.EndsWith(":" + id)));
            Assert.Equal(1, inserted);
        }

        // The check gate rewrites a received envelope's record with the decoded ED; the screens'
        // receive storage shows the decoded attributes without a reload.
        [Fact]
        public void AReceivedRecordRewrittenByTheGateShowsTheDecodedAttributes()
        {
            var id = Insert(BeltatraStg.Storages.Receive, "", DocState.Received);
            var decoded = Path.GetTempFileName();
            File.WriteAllText(decoded, "<ED574 EDNo=\"575\"/>");
            BeltatraStg.GateStorages.Receive.Update(id, decoded,
                new StorageAttributes { EDNo = "575", EDAuthor = "4583001999", DocType = DocTypes.ED574, EDDate = "2025-03-14", State = DocState.INP_ED });
            WaitFor(() => { BeltatraStg.Storages.Receive.SelectAttributes(id, out var a); return a.EDNo == "575"; });
            BeltatraStg.Storages.Receive.SelectAttributes(id, out var shown);
            Assert.Equal(("4583001999", DocTypes.ED574, DocState.INP_ED), (shown.EDAuthor, shown.DocType, shown.State));
            File.Delete(decoded);
        }

        // The check gate's rewrite from a decoded file that is not there fails and leaves the
        // received record's attributes as they were.
        [Fact]
        public void AReceivedRecordRewriteFromAMissingFileLeavesTheRecordAsItWas()
        {
            var id = Insert(BeltatraStg.Storages.Receive, "800000060", DocState.Received);
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            Assert.ThrowsAny<IOException>(() => BeltatraStg.GateStorages.Receive.Update(id, missing,
                new StorageAttributes { EDNo = "575", DocType = DocTypes.ED574, State = DocState.Decoded }));
            BeltatraStg.GateStorages.Receive.SelectAttributes(id, out var kept);
            Assert.Equal(("800000060", DocTypes.ED501, DocState.Received), (kept.EDNo, kept.DocType, kept.State));
        }

        // A state only moves forward, unless forced; the gates' lists of input errors and sent
        // documents follow the state.
        [Fact]
        public void AStateMovesOnlyForwardUnlessForcedAndTheGatesListsFollowIt()
        {
            var gate = BeltatraStg.GateStorages.Input;
            var id = Insert(BeltatraStg.Storages.Input, "800000002", DocState.InputError);
            Assert.Equal(new[] { id }, gate.FindInputErrors());

            Assert.True(gate.UpdateState(id, DocState.Sent));
            Assert.False(gate.UpdateState(id, DocState.ProcessReady));
            Assert.Equal(new[] { id }, gate.FindSent());
            Assert.Empty(gate.FindInputErrors());

            gate.UpdateStateForced(id, DocState.ProcessReady);
            gate.UpdateState(id, DocState.Negative, "rejected");
            gate.SelectAttributes(id, out var attributes);
            Assert.Equal((DocState.Negative, "rejected"), (attributes.State, attributes.Response));
            Assert.Empty(gate.FindSent());
        }

        // The lookups by index: the input's ED reference (master and shadow), the accepted
        // document's initial ED, the outgoing message's ids.
        [Fact]
        public void DocumentsAreLookedUpByTheirIndexes()
        {
            var id = Insert(BeltatraStg.Storages.Input, "800000003");
            Assert.True(BeltatraStg.Storages.Input.ExistsEdRefId("4525000000", "2025-03-14", "800000003"));
            Assert.True(BeltatraStg.GateStorages.Input.ExistsEdRefId("4525000000", "2025-03-14", "800000003"));
            Assert.False(BeltatraStg.Storages.Input.ExistsEdRefId("4525000000", "2025-03-14", "800000004"));
            Assert.Equal(id, BeltatraStg.GateStorages.Input.SelectByEdRefId("4525000000", "2025-03-14", "800000003").Single().RecId);

            var accepted = Ed(BeltatraStg.Storages.Accept, "1", DocState.Received);
            accepted.InitialEdEdAuthor = "4525000000";
            accepted.InitialEdEdDate = "2025-03-14";
            accepted.InitialEdEdNo = "800000003";
            var acceptedId = BeltatraStg.GateStorages.Accept.Insert(new byte[0], accepted);
            Assert.Equal(acceptedId, BeltatraStg.GateStorages.Accept.SelectByInitialEd("4525000000", "2025-03-14", "800000003").Single().RecId);

            var message = Ed(BeltatraStg.Storages.Send, "2", DocState.Transmitted);
            message.MessageId = "m-1";
            message.AppMessageId = "a-1";
            var messageId = BeltatraStg.GateStorages.Send.Insert(new byte[0], message);
            Assert.Equal(messageId, BeltatraStg.GateStorages.Send.SelectByMessageId("m-1").Single().RecId);
            Assert.Equal(messageId, BeltatraStg.GateStorages.Send.SelectByAppMessageId("a-1").Single().RecId);
            Assert.Equal(new[] { messageId }, BeltatraStg.GateStorages.Send.FindTransmitted());
        }

        // A document deleted from the input storage is no longer found by its ED reference (the
        // gates' duplicate check), and the same document stored again is found alone.
        [Fact]
        public void ADeletedDocumentIsNoLongerFoundByItsReference()
        {
            var input = BeltatraStg.Storages.Input;
            var id = Insert(input, "800000005");
            input.Delete(id);
            WaitFor(() => !input.DoesExist(id));
            Assert.False(BeltatraStg.GateStorages.Input.ExistsEdRefId("4525000000", "2025-03-14", "800000005"));

            var again = Insert(input, "800000005");
            Assert.Equal(again, BeltatraStg.GateStorages.Input.SelectByEdRefId("4525000000", "2025-03-14", "800000005").Single().RecId);
        }

        // Filters by type: a substring of the author, a range of ED dates and the document types,
        // all at once; an attribute with no description matches nothing.
        [Fact]
        public void FiltersMatchByTheAttributesType()
        {
            var input = BeltatraStg.Storages.Input;
            var a = Insert(input, "800000010");
            var april = Ed(input, "800000011", DocState.ProcessReady);
            april.EDDate = "2025-04-01";
            var b = input.Insert(new byte[0], april);
            WaitFor(() => input.DoesExist(b));

            var filter = new FilterAttributes(
                AFilterRecord.Create(StorageAttribute.EDAuthor, "25000", null),
                AFilterRecord.Create(StorageAttribute.EDDate, "2025-03-01", "2025-03-31"),
                AFilterRecord.Create(StorageAttribute.EDType, ((int)DocTypes.ED501).ToString(), null));
            Assert.Equal(new[] { a }, input.Find(filter));
            Assert.Equal(new[] { a, b }, input.Find());
            Assert.Empty(input.Find(new FilterAttributes(StorageAttribute.KA, "")));
        }

        // A control filter of "0" finds the unflagged documents, "1" the flagged; a time bound in
        // the filters' "hhmmss" form is read as a time of day.
        [Fact]
        public void ControlAndTimeFiltersReadTheirValuesAsMeant()
        {
            var input = BeltatraStg.Storages.Input;
            var plain = Insert(input, "800000040");
            var attributes = Ed(input, "800000041", DocState.ProcessReady);
            attributes.Control = true;
            var flagged = input.Insert(new byte[0], attributes);
            WaitFor(() => input.DoesExist(flagged));

            Assert.Equal(new[] { plain }, input.Find(new FilterAttributes(StorageAttribute.Control, "0")));
            Assert.Equal(new[] { flagged }, input.Find(new FilterAttributes(StorageAttribute.Control, "1")));
            input.SelectAttributes(plain, out attributes);
            Assert.Contains(plain, input.Find(new FilterAttributes(StorageAttribute.Timestamp, attributes.TimeStamp.ToString("HHmmss"))));
        }

        // What the storages hold is written to Root\Stg on Done and loaded on the next start; new
        // records take ids after the loaded ones.
        [Fact]
        public void RecordsSurviveARestartAndNewIdsFollowThem()
        {
            var first = Insert(BeltatraStg.Storages.Input, "800000020");
            var ticket = BeltatraStg.GateStorages.Ticket.Insert(new byte[0], Ed(BeltatraStg.Storages.Ticket, "3", DocState.Received));
            Restart();

            Assert.True(BeltatraStg.Storages.Input.DoesExist(first));
            Assert.Equal(1, BeltatraStg.Storages.Ticket.Count);
            BeltatraStg.Storages.Input.SelectAttributes(first, out var attributes);
            Assert.Equal("800000020", attributes.EDNo);
            var second = Insert(BeltatraStg.Storages.Input, "800000021");
            Assert.Equal(int.Parse(first) + 1, int.Parse(second));
            Assert.True(File.Exists(Path.Combine(Directories.Common.Stg, "tck", "tck.rec")));
        }

        // A table file that does not load stops the start; it is not saved over by an empty table.
        [Fact]
        public void ADamagedTableFileIsNotOverwritten()
        {
            Insert(BeltatraStg.Storages.Input, "800000050");
            BeltatraStg.Done(null);
            var table = Path.Combine(Directories.Common.Stg, "inp", "inp.rec");
            var saved = File.ReadAllBytes(table);
            var damaged = saved.Take(saved.Length - 10).ToArray();
            File.WriteAllBytes(table, damaged);

            Assert.ThrowsAny<Exception>(() => AdminEnv.OpenStorages());
            BeltatraStg.Done(null);
            Assert.Equal(damaged, File.ReadAllBytes(table));
        }

        // The backup storage (bck, not shadowed) as the backup screens use it: documents copied in
        // from another storage's files with their attributes, read back, cleared to restore into.
        [Fact]
        public void ADocumentIsBackedUpIntoTheBackupStorageAndRestored()
        {
            var input = BeltatraStg.Storages.Input;
            var id = Insert(input, "800000030");
            var backup = BeltatraStg.Storages.Backup;
            var tmp = Path.Combine(Directories.Common.Tmp, "backup");
            Directory.CreateDirectory(tmp);
            var file = Path.Combine(tmp, id + ".content");
            File.Delete(file);
            input.SelectFile(id, file);
            Assert.ThrowsAny<IOException>(() => input.SelectFile(id, file));
            input.SelectAttributes(id, out var attributes);

            backup.Clear();
            backup.BeginUpdate();
            var copy = backup.Insert(file, backup.CreateAttributes() | attributes);
            backup.EndUpdate();

            Assert.Equal(1, backup.Count);
            Assert.True(backup.Select(copy, out var data, out var restored));
            Assert.Equal("<ED501 EDNo=\"800000030\"/>", Encoding.ASCII.GetString(data));
            Assert.Equal(("800000030", DocState.ProcessReady), (restored.EDNo, restored.State));

            backup.Clear();
            Assert.Equal(0, backup.Count);
            Assert.Empty(Directory.GetFiles(Path.Combine(Directories.Common.Stg, "bck"), "bck*.dat"));
        }

        // An unknown record is refused with RecordNotFound, by the screens' and the gates' views.
        [Fact]
        public void AnUnknownRecordIsRefused()
        {
            Assert.Throws<StorageException>(() => BeltatraStg.GateStorages.Input.SelectData("999", out byte[] _));
            Assert.Throws<StorageException>(() => BeltatraStg.Storages.Send.SelectData("999"));
        }
    }
}
