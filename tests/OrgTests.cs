using System.Text.Json.Nodes;
using Server;
using Xunit;

// Organisation and course jobs, from the home page's hot organisations and banners.
public class OrgTests
{
	// From the start to the home page, logged in when a phone is given.
	static AppRun Home(string phone = null, string password = null)
	{
		var app = new AppRun();
		app.ToHome();
		if (phone != null)
		{
			app.LogIn(phone, password);
			app.Do("tap MenuHome");
		}
		return app;
	}

	// Opens the first organisation's first course; returns `show`.
	static string FirstCourse(AppRun app) => app.Do("tap HotOrgItem(Clone)", "tap CoursesTab/Hit", "tap 少儿钢琴启蒙班", "show");

	// The organisation detail with its tabs, an album, the map and the phone (device stand-in).
	[Fact]
	public void OrganisationDetailShowsTabsAlbumMapAndPhone()
	{
		using var app = Home("13800138000", "123456");
		string intro = app.Do("tap HotOrgItem(Clone)", "show");
		Assert.Contains("星光钢琴艺术中心专注少儿艺术教育", intro);
		Assert.Contains("Addr \"北京市海淀区中关村大街13号\"", intro);
		// Each course row opens its own course.
		string course = app.Do("tap CoursesTab/Hit", "tap 钢琴考级提高班", "show");
		Assert.Contains("TopTitle(Clone) \"课程详情\"", course);
		Assert.Contains("Name \"钢琴考级提高班\"", course);
		Assert.DoesNotContain("少儿钢琴启蒙班", course);
		app.Do("back");
		Assert.Contains("LabelPrice \"价格：399元\"", app.Do("tap DiscountsTab/Hit", "show"));
		Assert.Contains("Sign \"1/2\"", app.Do("tap IntroTab/Hit", "tap Teachers", "show"));
		app.Do("tap Close");
		Assert.Contains("device: openMap 39.9,116.3,星光钢琴艺术中心", app.Do("tap Address"));
		Assert.Contains("device: Phone 010-60001117", app.Do("tap Left"));
	}

	// A course's bottom button follows the user (已报名 for a signed-up course); the discounted course
	// shows its price and asks to pay while its order is unpaid.
	[Fact]
	public void CourseButtonFollowsTheUsersState()
	{
		using var app = Home("13800138000", "123456");
		string course = FirstCourse(app);
		Assert.Contains("Price \"5001-10000元/年\"", course);
		Assert.Contains("Label \"已报名\"", course);
		string tehui = app.Do("back", "back", "tap 百灵鸟声乐学堂", "tap DiscountsTab/Hit", "tap TehuiKechenItem(Clone)", "show");
		Assert.Contains("TopTitle(Clone) \"特惠课程详情\"", tehui);
		Assert.Contains("OldPrice \"原价：", tehui);
		Assert.Contains("Label \"支付\"", tehui);
	}

	// Signing up for a course posts courseBrief/reg.do; back on the course it reads 已报名 and lists the user.
	[Fact]
	public void SigningUpForACourseShowsTheUserSignedUp()
	{
		using var app = Home("13900139000", "654321");
		Assert.Contains("Label \"报名\"", FirstCourse(app));
		Assert.Contains("请输入正确的手机号码", app.Do("tap Right", "type PhoneInput 1391234567", "tap Apply", "show"));
		// The message box closes itself after 2 s, so it is looked for before the next tap.
		Assert.Contains("报名成功", app.Do("type PhoneInput 13912345678", "tap Apply", "show"));
		string course = app.Do("tap StudentsTab/Hit", "show");
		Assert.Contains("Label \"已报名\"", course);
		Assert.Contains("StudentName \"王小红\"", course);
		Assert.Single(course.Split('\n'), l => l.Contains("StudentName \"李小明\""));
	}

	// Joining an organisation: 我要入园 sends a guest to the login page and back; the user, who has no birthday
	// stored, is asked for one, picks it and then joins (type 0).
	[Fact]
	public void JoiningAnOrganisationStoresTheRegistration()
	{
		using var app = Home();
		app.Server.Store.Find("persons", 2).Remove("birth");
		Assert.Contains("加入机构请先登录.", app.Do("tap HotOrgItem(Clone)", "tap StudyIn", "show"));
		string apply = app.Do("type SpriteUserNameBg 13900139000", "type LoginSpriteMimaBg 654321", "tap LoginButton", "tap StudyIn", "show");
		Assert.Contains("TopTitle(Clone) \"学员加入\"", apply);
		Assert.Contains("请填写完整信息", app.Do("tap Apply", "show"));
		Assert.DoesNotContain(app.Server.Store.Rows("registrations"), r => r.Long("personId") == 2 && r.Long("type") == 0 && r.Long("relationId") == 1);
		Assert.Contains("报名成功", app.Do("tap BirthRow", "tap BirthChoice/Confirm", "tap Apply", "show"));
		Assert.Contains(app.Server.Store.Rows("registrations"), r => r.Long("personId") == 2 && r.Long("type") == 0 && r.Long("relationId") == 1 && r.Long("birth") > 0);
	}

	// A trial class: the home banner opens the trial class; signing up makes it read 已报名 when opened again.
	[Fact]
	public void TrialClassSignUpShowsSignedUpWhenOpenedAgain()
	{
		using var app = Home("13900139000", "654321");
		string banner = "tap " + app.Server.BaseUrl + "upload/banner/4.jpg";
		string trial = app.Do(banner, "show");
		Assert.Contains("Title \"钢琴体验日\"", trial);
		Assert.Contains("Label \"报名\"", trial);
		Assert.Contains("TopTitle(Clone) \"报名\"", app.Do("tap Apply", "show"));
		Assert.Contains("Label \"已报名\"", app.Do("tap Apply", "back", "back", banner, "show"));
	}

	// A guest's course page offers 预约咨询; an empty form or a wrong phone (a comma) shows the
	// app's message; a filled one books.
	[Fact]
	public void BookingAConsultation()
	{
		using var app = Home();
		Assert.Contains("Label \"预约咨询\"", FirstCourse(app));
		Assert.Contains("请完善你所需要填写的信息", app.Do("tap Right", "tap Confirm", "show"));
		Assert.Contains("请输入正确的手机号码", app.Do("type NameInput 张三", "type TelInput 1,123456789", "tap Confirm", "show"));
		Assert.Contains("提交成功", app.Do("type TelInput 13812345678", "tap Confirm", "show"));
		Assert.Contains(app.Server.Store.Rows("reservations"), r => r.Str("phone") == "13812345678" && r.Long("organizationId") == 1);
	}

	// A short review and one with a sensitive word (RuleText.txt) are refused; a good one is listed under
	// 好评; a second one is refused, also when the page is opened again.
	[Fact]
	public void PostingAReview()
	{
		using var app = Home("13800138000", "123456");
		// Enough good reviews for a second page, which a scroll loads before the user posts.
		for (int i = 1; i <= 10; i++)
			app.Server.Store.Add("comments", new JsonObject { ["t"] = 0, ["relationId"] = 1, ["personId"] = 3, ["content"] = "第" + i + "条：老师上课很有耐心，孩子很喜欢。",
				["orgEnv"] = 10, ["service"] = 10, ["quality"] = 10, ["cost"] = 10, ["commentTime"] = 1780000000000L + i, ["status"] = 0 });
		Assert.Contains("请输入15字以上内容", app.Do("tap HotOrgItem(Clone)", "tap Comment", "type Input 老师很好", "tap Send", "show"));
		Assert.Contains("第1条", app.Do("call UIScrollView.Scroll -300", "call UIScrollView.Scroll -300", "show"));
		Assert.Contains("包含敏感词汇!", app.Do("type Input 老师很好，不过听说附近有人赌博，希望机构注意安全。", "tap Send", "show"));
		string list = app.Do("type Input 老师认真负责，孩子进步明显，值得推荐给大家。", "tap Send", "show");
		Assert.Contains("评论成功", list);
		Assert.Contains("Text [tap] \"老师认真负责，孩子进步明显，值得推荐给大家。\"", list);
		Assert.DoesNotContain("第1条", list);
		Assert.Contains("Text \"您已评论\"", list);
		Assert.DoesNotContain("Send [tap]", list);
		Assert.Contains("Text \"您已评论\"", app.Do("back", "tap Comment", "show"));
	}

	// 评分 opens the rating popup: refused for an organisation the user has not joined, sent for one she has
	// (organizationGrade/perGraOrg.do), whose stars then show the new average.
	[Fact]
	public void RatingAnOrganisationTheUserJoined()
	{
		using var app = Home("13900139000", "654321");
		Assert.Contains("只有加入该机构的用户才能对机构打分", app.Do("tap 星光钢琴艺术中心", "tap Eva", "tap 提交", "show"));
		Assert.Contains("start_y \"图标-星级2 40%\"", app.Do("back", "tap 小天鹅芭蕾舞蹈学校", "show"));
		string org = app.Do("tap Eva", "tap environment4", "tap teacher4", "tap course4", "tap 提交", "show");
		Assert.Contains("评分成功", org);
		Assert.Contains("start_y \"图标-星级2 45%\"", org);
	}

	// The tabs list reviews by grade; a tapped review shows whole, with its 24-hour time.
	[Fact]
	public void ReviewTabsAndDialog()
	{
		using var app = Home();
		Assert.Contains("发表评论请先登录", app.Do("tap HotOrgItem(Clone)", "tap Comment", "show"));
		Assert.Contains("课程安排还可以", app.Do("tap NormalTab/Hit", "show"));
		Assert.Contains("试听之后感觉一般", app.Do("tap BadTab/Hit", "show"));
		string dialog = app.Do("tap GoodTab/Hit", "tap CommentItem(Clone)/Text", "show");
		Assert.Contains("Name \"王小红:\"", dialog);
		// 1790000000000 ms on a 24-hour clock in China time, which the phone keeps.
		Assert.Contains("Time \"2026-09-21 22:13:20\"", dialog);
	}

	// The older organisation page (opened with its data): its course opens the course detail, its audition the audition
	// detail, where collecting (type 3) shows again when the page is opened again.
	[Fact]
	public void OlderOrganisationPageOpensCourseAndAudition()
	{
		using var app = Home("13900139000", "654321");
		string org = app.Do("call YXFrame.ToPage Org/OrgDetailInner id=1", "show");
		Assert.Contains("Label_OrgIntroduce \"星光钢琴艺术中心专注少儿艺术教育", org);
		Assert.Contains("Label_TimePre \"90分钟/课\"", org);
		// The photo wall shows the school, teacher and activity photos.
		Assert.Contains("upload/org/1-g1-1.jpg", org);
		Assert.Contains("upload/org/1-g2-2.jpg", org);
		Assert.Contains("upload/org/1-g3-1.jpg", org);
		Assert.Contains("Name \"少儿钢琴启蒙班\"", app.Do("tap Courses/Grid/BriefItem(Clone)", "show"));
		string audition = app.Do("back", "tap Auditions/Grid/BriefItem(Clone)", "show");
		Assert.Contains("Detail \"钢琴免费试听课：", audition);
		Assert.Contains("Collect [tap] \"图标-试听-未收藏\"", audition);
		Assert.Contains("收藏成功", app.Do("tap Collect", "show"));
		Assert.Contains("Collect [tap] \"图标-试听-收藏\"", app.Do("back", "tap Auditions/Grid/BriefItem(Clone)", "show"));
	}

	// Collecting an organisation and a course; the star shows the stored state when opened again.
	[Fact]
	public void CollectingShowsTheStoredStateWhenOpenedAgain()
	{
		using var app = Home("13800138000", "123456");
		Assert.Contains("Collect [tap] \"图标-试听-未收藏\"", app.Do("tap HotOrgItem(Clone)", "show"));
		Assert.Contains("收藏成功", app.Do("tap Collect", "show"));
		Assert.Contains("Collect [tap] \"图标-试听-收藏\"", app.Do("back", "tap HotOrgItem(Clone)", "show"));
		Assert.Contains("取消收藏", app.Do("tap Collect", "show"));
		app.Do("tap CoursesTab/Hit", "tap bg", "tap Collect");
		var collects = app.Server.Store.Rows("collects");
		Assert.Contains(collects, c => c.Long("personId") == 1 && c.Long("type") == 4 && c.Long("relationId") == 1);
		Assert.DoesNotContain(collects, c => c.Long("personId") == 1 && c.Long("type") == 0 && c.Long("relationId") == 1);
	}

	// Feedback from the side bar: empty and sensitive texts are refused; the preview sends it once.
	[Fact]
	public void FeedbackThroughThePreview()
	{
		using var app = Home("13900139000", "654321");
		Assert.Contains("输入的内容不能为空!", app.Do("tap TopBtnMenu(Clone)", "tap 意见反馈", "tap Send", "show"));
		Assert.Contains("包含敏感词汇!", app.Do("type Input 希望能提供代考服务", "tap Send", "show"));
		string preview = app.Do("type Input 希望增加更多书法课程", "tap Send", "show");
		Assert.Contains("Prompt \"以下是你给艺讯的建议信息：\"", preview);
		Assert.Contains("Content \"希望增加更多书法课程\"", preview);
		// A send that fails can be sent again (once its message has closed).
		Assert.Contains("请先登录", app.WithoutSessions("tap Submit", "show"));
		string sent = app.Do("wait 2", "tap Submit", "show");
		Assert.Contains("提交成功", sent);
		Assert.Contains("Submitted [tap] \"已提交\"", sent);
		Assert.Contains("不可重复提交", app.Do("tap Submitted", "show"));
		Assert.Single(app.Server.Store.Rows("feedbacks"), f => f.Str("content") == "希望增加更多书法课程" && f.Long("person_id") == 2);
	}

	// A suggestion and a consult message to an organisation (opened with its id): empty is refused; each
	// preview sends it to that organisation.
	[Fact]
	public void SuggestionAndConsultReachTheOrganisation()
	{
		using var app = Home("13900139000", "654321");
		Assert.Contains("输入的内容不能为空!", app.Do("call YXFrame.ToPage Org/OrgAdvice/OrgAdvice organization_id=1", "tap Send", "show"));
		Assert.Contains("Content \"希望周末增加一节钢琴课\"", app.Do("type Input 希望周末增加一节钢琴课", "tap Send", "show"));
		// A send that fails can be sent again (once its message has closed).
		Assert.Contains("请先登录", app.WithoutSessions("tap Submit", "show"));
		Assert.Contains("提交成功", app.Do("wait 2", "tap Submit", "show"));
		Assert.Contains("Submitted [tap]", app.Do("call YXFrame.ToPage Org/OrgConsult/OrgConsult organization_id=2", "type Input 请问芭蕾班几岁可以报名", "tap Send", "tap Submit", "show"));
		var rows = app.Server.Store.Rows("feedbacks");
		Assert.Contains(rows, f => f.Long("organization_id") == 1 && f.Str("content") == "希望周末增加一节钢琴课" && f.Long("person_id") == 2);
		Assert.Contains(rows, f => f.Long("organization_id") == 2 && f.Str("content") == "请问芭蕾班几岁可以报名");
	}
}
