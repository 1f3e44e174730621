/*
 * Unit tests of the shared helpers and models, each building its own objects and checking them
 * through public members. Expected values are packed into tuples so that one Assert.Equal checks
 * several results together. Only CertificateIsFoundByThumbprint touches machine state: it adds a
 * certificate to the local machine's personal store and removes it again, so it needs rights to
 * write that store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Common;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using Xunit;

namespace EmailSignatures.Tests
{
	public class CommonTests
	{
		[Fact]
		public void PayloadIsCutIntoIndexedBlocks()
		{
			// Five bytes at a block size of two give blocks of 2, 2 and 1 byte that join back into
			// the input; the expected IDs fix their exact form and order.
			var blocks = PayloadBlockModel.CreateBlocks(new byte[] { 1, 2, 3, 4, 5 }, 2).ToList();
			Assert.Equal(new[] { "AAAAAA==", "AQAAAA==", "AgAAAA==" }, blocks.Select(b => b.BlockID));
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, blocks.SelectMany(b => b.Payload));
			Assert.Equal(new[] { 2, 2, 1 }, blocks.Select(b => b.Payload.Length));

			Assert.Empty(PayloadBlockModel.CreateBlocks(new byte[0]));
			// This call must not throw: a block size of zero is rejected only when the blocks are
			// enumerated, so the blocks are made lazily.
			var lazy = PayloadBlockModel.CreateBlocks(new byte[1], 0);
			Assert.Throws<ArgumentException>(() => lazy.ToList());
		}

		[Fact]
		public void RemoveKeywordActionTracksKeywordsAndDirtiness()
		{
			var action = new ActionRemoveKeyword();
			var dirty = new CDirtyIndicator();
			action.DirtyIndicator = dirty;

			// A second keyword with the same text is refused, so Add returns false and the list
			// keeps one.
			Assert.True(action.Keywords.Add(new KeywordDesc("a")));
			Assert.False(action.Keywords.Add(new KeywordDesc("a")));
			Assert.True(dirty.IsDirty);
			var subject = new KeywordDesc("b") { SearchLocation = EnumTextSearchLocation.locationSubject };
			action.Keywords.Add(subject);
			// A keyword added after the indicator was set gets the action's own indicator object,
			// so its changes reach the same flag.
			Assert.Same(dirty, subject.DirtyIndicator);

			var description = action.Description;
			Assert.Equal("Remove keywords", description[0].Text);
			var link = Assert.IsType<CDescriptionPartLink>(description[1]);
			Assert.Equal(("a; b", (object)action), (link.Text, link.Target));

			dirty.IsDirty = false;
			action.Keywords.Remove(action.Keywords[0]);
			Assert.True(dirty.IsDirty);
			// Only "b" is left, and it searches the subject, so no body keyword is reported.
			Assert.True(action.Keywords.HasSubjectKeywords());
			Assert.False(action.Keywords.HasBodyKeywords());

			action.SetNewIDAfterClone("clone-1");
			Assert.Equal("clone-1", action.ID);

			// Saved and loaded again, the action keeps its ID.
			var serializer = new DataContractSerializer(typeof(ActionRemoveKeyword));
			var stream = new MemoryStream();
			serializer.WriteObject(stream, action);
			stream.Position = 0;
			Assert.Equal("clone-1", ((ActionRemoveKeyword)serializer.ReadObject(stream)).ID);

			// Stored without keywords: the list is made anew after loading.
			var loaded = (ActionRemoveKeyword)serializer.ReadObject(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
				"<ActionRemoveKeyword xmlns=\"http://www.calnelia.com\" />")));
			// With no keywords stored, the link text is empty rather than the description failing.
			Assert.Equal("", loaded.Description[1].Text);
		}

		[Fact]
		public void InsertSignatureLayoutsDefaultToBottomAfterReply()
		{
			var action = new ActionInsertSignature();
			var layout = action.CompositionLayout;
			// By default only the bottom part is shown, placed after the quoted reply, in all
			// three formats; the reply layout does not exist until asked for.
			Assert.Equal((false, true, false, false, true), (layout.Html.Top.Visible, layout.Html.Bottom.Visible, layout.Html.Left.Visible, layout.Html.Right.Visible, layout.Html.Bottom.AfterReplyMessage));
			Assert.Equal((false, true, true), (layout.Rtf.Top.Visible, layout.Rtf.Bottom.Visible, layout.Rtf.Bottom.AfterReplyMessage));
			Assert.Equal((false, true, true), (layout.PureText.Top.Visible, layout.PureText.Bottom.Visible, layout.PureText.Bottom.AfterReplyMessage));
			Assert.Null(action.ReplyCompositionLayout);

			action.CreateReplyCompositionLayoutIfNotExists();
			var reply = action.ReplyCompositionLayout;
			Assert.Equal((false, true, false, true), (reply.Html.Top.Visible, reply.Html.Bottom.Visible, reply.Html.Right.Visible, reply.PureText.Bottom.AfterReplyMessage));
			reply.Html.Top.Visible = true;
			action.CreateReplyCompositionLayoutIfNotExists();
			Assert.Same(reply, action.ReplyCompositionLayout);
			Assert.True(action.ReplyCompositionLayout.Html.Top.Visible);
		}

		[Fact]
		public async Task ActionRepeaterRetriesWhileTheHandlerAllows()
		{
			int iCalls = 0;
			// Retry count 2: calls one and two throw and are retried, call three succeeds, so
			// three calls in all.
			new ActionRepeater(e => true, 2).Execute(() => { if(++iCalls < 3) throw new InvalidOperationException(); });
			Assert.Equal(3, iCalls);

			iCalls = 0;
			// With no count given, one retry is made: two calls, and the exception of the second,
			// with message "2", is the one that escapes.
			var last = Assert.Throws<InvalidOperationException>(() => new ActionRepeater(e => true).Execute(() => throw new InvalidOperationException((++iCalls).ToString())));
			Assert.Equal(("2", 2), (last.Message, iCalls));

			iCalls = 0;
			Assert.Throws<ArgumentException>(() => new ActionRepeater(e => e is InvalidOperationException, 5).Execute(() => { iCalls++; throw new ArgumentException(); }));
			Assert.Equal(1, iCalls);
			Assert.Throws<ArgumentNullException>(() => new ActionRepeater(e => true).Execute(null));

			iCalls = 0;
			await new ActionRepeater(e => e is TimeoutException).ExecuteAsync(async () => { await Task.Yield(); if(++iCalls == 1) throw new TimeoutException(); });
			Assert.Equal(2, iCalls);
			// A count of zero allows no retry, so the first exception reaches the caller.
			await Assert.ThrowsAsync<TimeoutException>(() => new ActionRepeater(e => true, 0).ExecuteAsync(() => throw new TimeoutException()));
		}

		[Fact]
		public void EnumerableAndEventExtensions()
		{
			var items = Enumerable.Range(0, 5).ToList();
			Assert.True(new int[0].Empty());
			Assert.False(items.Empty());
			Assert.True(items.Empty(i => i > 4));
			// Split deals the items in turn into two parts, while Partition cuts runs of two
			// consecutive items with a shorter last run.
			Assert.Equal(new[] { new[] { 0, 2, 4 }, new[] { 1, 3 } }, items.Split(2).Select(p => p.ToArray()));
			Assert.Equal(new[] { new[] { 0, 1 }, new[] { 2, 3 }, new[] { 4 } }, items.Partition(2).Select(p => p.ToArray()));
			Assert.Throws<ArgumentOutOfRangeException>(() => items.Partition(0).ToList());

			ICollection<int> set = new HashSet<int> { 1 };
			set.AddRange(new[] { 1, 2 });
			Assert.Equal(new[] { 1, 2 }, set.OrderBy(i => i));
			Assert.Throws<ArgumentNullException>(() => set.AddRange(null));

			EventArgs received = null;
			EventHandler handler = (s, e) => received = e;
			// RaiseSafe passes EventArgs.Empty, and a null handler or Action is simply not called.
			handler.RaiseSafe(this);
			Assert.Same(EventArgs.Empty, received);
			((EventHandler)null).RaiseSafe(this);
			((Action)null).RaiseSafe();
		}

		[Fact]
		public void HashAndSecureString()
		{
			Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", HashCalculator.CalculateHash("abc"));
			Assert.Equal(3, "pw!".ToSecureString().Length);
			Assert.Throws<ArgumentNullException>(() => ((string)null).ToSecureString());
		}

		[Fact]
		public async Task TaskUtilsPollUntilTrueOrTimeout()
		{
			int iChecks = 0;
			// The condition is polled until it turns true on the third check; with a limit of 30
			// and a condition that stays false, TryWaitFor gives false while WaitFor throws
			// TimeoutException.
			Assert.True(await TaskUtils.TryWaitFor(() => ++iChecks == 3));
			Assert.Equal(3, iChecks);
			Assert.False(await TaskUtils.TryWaitFor(() => false, 30));
			await Assert.ThrowsAsync<TimeoutException>(() => TaskUtils.WaitFor(() => false, 30));
			Assert.True(TaskUtils.Completed().IsCompleted);
		}

		[Fact]
		public void CertificateIsFoundByThumbprint()
		{
			using(var cert = Stub.Certificate())
			{
				var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
				store.Open(OpenFlags.ReadWrite);
				store.Add(cert);
				try
				{
					Assert.Equal(cert.Thumbprint, new X509CertificateProvider().GetCertificate(cert.Thumbprint).Thumbprint);
				}
				finally
				{
					// Removed in finally so that a failed assertion does not leave the test
					// certificate in the machine store.
					store.Remove(cert);
					store.Close();
				}
				// Once removed, a lookup by the same thumbprint throws ArgumentException instead
				// of returning null.
				Assert.Throws<ArgumentException>(() => new X509CertificateProvider().GetCertificate(cert.Thumbprint));
			}
		}
	}
}
