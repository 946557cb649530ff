/*
 * Turns a numeric skill id and a level into a display name and a block of descriptive text.
 * GetSkillLevelDescription combines both: it calls GetSkillName for the label and
 * GetSkillDescription for the text. GetSkillDescription switches on the id cast to
 * ProfiledSkillType and hands the level to one private builder per skill. Each builder matches the
 * level against the few values it knows, appends fixed English lines to a StringBuilder and
 * returns them as one string. Nothing is stored between calls, so the methods can be called in any
 * order.
 */
using System.Text;

using BRAVEDOR.Common;

namespace BRAVEDOR.FenlaRex.SkillPro.Skills
{
    /// <summary>
    /// Has no fields and only static methods. Every call works solely from its arguments and string
    /// literals, so an instance made with the implicit constructor has nothing to use.
    /// </summary>
    public class SkillLevelDescriptionManager
    {
        /// <summary>
        /// Builds a new item on each call from two independent lookups: the name depends only on
        /// skillId, and the description depends on both skillId and level. GetSkillDescription has
        /// no failing path, so an unsupported pair still gets a Description instead of an
        /// exception. For example, (12, 4) gives an empty string and (1, 3) gives the not-defined
        /// text.
        /// </summary>
        public static SkillLevelDescriptionItem GetSkillLevelDescription(int skillId, int level)
        {
            // The object initializer sets the same four properties that the four-argument
            // constructor would, so either form yields an equal item.
            return new SkillLevelDescriptionItem() { SkillId = skillId, Name = GetSkillName(skillId), Level = level, Description = GetSkillDescription(skillId, level) };
        }

        /// <summary>
        /// Casting an int to an enum does not check that a matching member exists. Any skillId,
        /// including 0 or 10, therefore reaches ToDescription as an enum value, and what comes back
        /// for such values is decided by ToDescription, not here.
        /// </summary>
        public static string GetSkillName(int skillId) 
        {
            return ((ProfiledSkillType)skillId).ToDescription();
        }

        /// <summary>
        /// Returns the text for one skill and level by picking that skill's builder. There are two
        /// kinds of miss. An id with no case below returns the empty string. A known skill asked
        /// for a level its builder does not cover returns "Description not defined." followed by a
        /// line break. A caller testing for a missing description has to handle both.
        /// </summary>
        public static string GetSkillDescription(int skillId, int level)
        {
            // Stays empty when no case matches. That covers GraphicLiteracy (12), which has no
            // case, and any id that is not a member, such as 0, 10 or 11.
            string result = "";
            // The switch matches by value, so the order of the cases, which differs from the
            // enum's numeric order, has no effect. Adding a skill means adding both a case here
            // and a builder method below.
            switch ((ProfiledSkillType)skillId)
            {
                case ProfiledSkillType.ReadingForInformation:
                    result = GetReadingForInformationDescription(level);
                    break;
                case ProfiledSkillType.AppliedMathematics:
                    result = GetAppliedMathematicsDescription(level);
                    break;
                case ProfiledSkillType.Listening:
                    result = GetListeningDescription(level);
                    break;
                case ProfiledSkillType.Writing:
                    result = GetWritingDescription(level);
                    break;
                case ProfiledSkillType.LocatingInformation:
                    result = GetLocatingInformationDescription(level);
                    break;
                case ProfiledSkillType.Teamwork:
                    result = GetTeamworkDescription(level);
                    break;
                case ProfiledSkillType.AppliedTechnology:
                    result = GetAppliedTechnologyDescription(level);
                    break;
                case ProfiledSkillType.Observation:
                    result = GetObservationDescription(level);
                    break;
                case ProfiledSkillType.BusinessWriting:
                    result = GetBusinessWritingDescription(level);
                    break;
            }
            // There is no default branch, so the result is either one builder's text or the
            // initial empty string.
            return result;
        }

        /// <summary>
        /// Covers ReadingForInformation, shown as Workplace Documents, at levels 4 and 5 only;
        /// every other level, including 3, falls to the not-defined text. The tests use exact
        /// equality with no clamping, so level 6 does not fall back to the level-5 text.
        /// </summary>
        private static string GetReadingForInformationDescription(int level)
        {
            // Each AppendLine(string) adds the text plus Environment.NewLine ("\r\n" on Windows,
            // "\n" elsewhere). The returned string therefore ends with a line break, and each
            // bullet is its own line. A caller that renders it as HTML or compares it must deal
            // with those breaks.
            StringBuilder result = new StringBuilder();
            if (level == 4)
            {
                result.AppendLine("Level 4 reading materials include company policies, procedures, and notices. They are straightforward, but they have longer sentences and contain a number of details. These materials use common words, but do have some harder words, too. They describe procedures that include several steps. When following the procedures, employees must think about changing conditions that affect what they should do.");
                // AppendLine() with no argument appends only a line break, and the line before
                // already ended with one, so this leaves one empty line. The empty lines separate
                // the intro paragraph from the lead-in sentence, and the lead-in from the bullet
                // list.
                result.AppendLine();
                // The wording refers to Level 3 skills, but this method has no level-3 text, and
                // no builder joins text from other levels. Each call returns the block for exactly
                // one level.
                result.AppendLine("When employees use Level 4 Workplace Documents skills on the job, in addition to using Level 3 skills, they can:");
                result.AppendLine();
                result.AppendLine("- identify important details that may not be clearly stated,");
                result.AppendLine("- use the reading material to figure out the meaning of words that are not defined for them,");
                result.AppendLine("- apply instructions with several steps to a situation that is the same as the situation in the reading materials, and");
                result.AppendLine("- choose what to do when changing conditions call for a different action. For example, they can follow directions that include \"if-then\" statements");
            }
            else if (level == 5)
            {
                result.AppendLine("At Level 5, policies, procedures, and announcements have many details. The information that employees need to finish a task is stated directly, but it is hard to understand because of the way it is worded. The materials include jargon, technical terms, and acronyms or words that have several meanings. The employee must consider several factors in order to identify a course of action that will accomplish their goals.");
                result.AppendLine();
                result.AppendLine("When employees use Level 5 Workplace Documents skills on the job, in addition to using the skills described at Levels 3 and 4, they can:");
                result.AppendLine();
                result.AppendLine("-figure out the correct meaning of a word based on how the word is used,");
                result.AppendLine("-identify the correct meaning of an acronym that is defined in the document,");
                result.AppendLine("-identify the meaning of a technical term or of jargon that is defined in the document,");
                result.AppendLine("-apply technical terms and jargon and relate them to stated situations,");
                result.AppendLine("-apply straightforward instructions to a new situation that is similar to the one described in the material, and");
                result.AppendLine("-apply complex instructions that include conditionals to situations described in the materials.");
            }
            else
            {
                // Fallback for any level other than 4 and 5. It also ends with a line break, so
                // the result is "Description not defined." plus Environment.NewLine, not the bare
                // sentence.
                result.AppendLine("Description not defined.");
            }
            // The builder is local to the call, so each call starts from an empty buffer and
            // returns a new string.
            return result.ToString();
        }

        /// <summary>
        /// Covers AppliedMathematics at levels 3 and 4, while Reading starts at 4. Which levels
        /// exist differs per skill, so a level that works for one id can give the fallback for
        /// another: level 5 has text for id 1 but not for id 4.
        /// </summary>
        private static string GetAppliedMathematicsDescription(int level)
        {
            StringBuilder result = new StringBuilder();
            if (level == 3)
            {
                result.AppendLine("Level 3 problems can easily be translated from a word problem to a math equation. All the needed information is presented in a logical order and there is no extra information given.");
                result.AppendLine();
                result.AppendLine("When employees use Level 3 Applied Math skills on the job, they can:");
                result.AppendLine();
                // The figures in these bullets, such as 4/5 converted to 80%, are literal text;
                // nothing here calculates them. Earlier bullets end with a comma and the
                // second-to-last ends with "and". A bullet inserted into a list has to follow that
                // pattern for the list to still read as one sentence.
                result.AppendLine("- solve problems that require a single type of mathematical operation. They add or subtract either positive or negative numbers (such as 10 or -2). They multiply or divide using only positive numbers (such as 10),");
                result.AppendLine("- change numbers from one form to another. For this they use whole numbers (such as 10), fractions (such as 1/2), decimals (such as 0.75), or percentages (such as 12%). For example, they can convert 4/5 to 80%, and");
                result.AppendLine("- convert simple money and time units (for example, hours to minutes and vice versa).");
                result.AppendLine();
                // A blank line and then a closing example sentence follow the bullets here. The
                // Reading text has no such closing line, so the shape of the output varies by
                // skill and level.
                result.AppendLine("For example, at this level employees can add the prices of several products to reach a total, and they can make the correct change for a customer.");
            }
            else if (level == 4)
            {
                result.AppendLine("At Level 4, tasks may present information out of order and may include extra, unnecessary information. A simple chart, diagram, or graph may be included.");
                result.AppendLine();
                result.AppendLine("When employees use Level 4 Applied Math skills on the job, they can use the skills described at Level 3, and they can:");
                result.AppendLine();
                result.AppendLine("- solve problems that require one or two operations. They may add, subtract, or multiply using several positive or negative numbers (such as 10, -2), and they may divide positive numbers (such as 10),");
                result.AppendLine("- figure out averages (such as (10+11+12)/3), simple ratios (such as 3/4), simple proportions (such as 10/100 cases), or rates (such as 10 mph). For this they use whole numbers and decimals, -add commonly known fractions, decimals, or percentages (such as 1/2, .75, or 25%),");
                result.AppendLine("- add three fractions that share a common denominator (such as 1/8 + 3/8 + 7/8),");
                result.AppendLine("- multiply a mixed number (such as 12 1/8) by a whole number or decimal, and");
                result.AppendLine("- put the information in the right order before they perform calculations.");
                result.AppendLine();
                result.AppendLine("For example, at this level, employees can figure out sales tax or a sales commission on a previously calculated total, and they can find out rates of use or business flow.");
            }
            else
            {
                // Reached for levels other than 3 and 4. For example, GetSkillDescription(4, 5)
                // returns the not-defined line.
                result.AppendLine("Description not defined.");
            }
            return result.ToString();
        }

        /// <summary>
        /// Covers Listening at levels 3 and 5 but not 4. GetSkillDescription(6, 4) therefore
        /// returns the not-defined text even though both neighbouring levels have text.
        /// </summary>
        private static string GetListeningDescription(int level)
        {
            StringBuilder result = new StringBuilder();
            if (level == 3)
            {
                // Listening text starts straight with the lead-in sentence. There is no intro
                // paragraph, so each block has only one AppendLine() separator.
                result.AppendLine("When employees have Level 3 Listening skills on the job, they can:");
                result.AppendLine();
                result.AppendLine("- write down most of the primary information and what is present is correct, but the message may be missing one or two pieces of primary information, and");
                result.AppendLine("- correctly show the relationships among the pieces of primary information so that the reader can take appropriate action without getting more information.");
            }
            else if (level == 5)
            {
                result.AppendLine("When employees have Level 5 Listening skills on the job, they can:");
                result.AppendLine();
                result.AppendLine("- correctly write down all of the pieces of primary information,");
                result.AppendLine("- use accurate and relevant supporting information to convey insight into the particular situation that the message represents. This may include information regarding the speaker's tone or attitude, and");
                result.AppendLine("- accurately show the relationships among pieces of information in the message.");
            }
            else
            {
                result.AppendLine("Description not defined.");
            }
            return result.ToString();
        }

        /// <summary>
        /// Covers Writing (id 7) at levels 3 and 4. BusinessWriting (id 9) has its own builder with
        /// levels 4 and 5, so level 4 returns different text for ids 7 and 9, and level 5 has text
        /// only for id 9.
        /// </summary>
        private static string GetWritingDescription(int level)
        {
            StringBuilder result = new StringBuilder();
            if (level == 3)
            {
                result.AppendLine("Level 3 writing is clear. The writing may include incorrect sentence structure and a few errors in grammar and punctuation.");
                result.AppendLine();
                result.AppendLine("When employees use Level 3 Writing on the job, they produce writing:");
                result.AppendLine();
                result.AppendLine("- with most of the sentences complete,");
                result.AppendLine("- with few mechanical, grammatical, and word usage errors so that the information is adequately conveyed,");
                result.AppendLine("- that may be more casual than standard business English but never uses slang or is rude, and");
                result.AppendLine("- that exhibits some organization but may have inappropriate transitions and/or some information out of logical order");
            }
            else if (level == 4)
            {
                result.AppendLine("Level 4 writing is clear, with almost no errors.");
                result.AppendLine();
                result.AppendLine("When employees use Level 4 Writing skills on the job, they produce writing:");
                result.AppendLine();
                result.AppendLine("- with all sentences complete,");
                result.AppendLine("- with very few mechanical, grammatical, and/or word usage errors,");
                result.AppendLine("- that is professional in tone and consistent with standard business English most of the time," );
                result.AppendLine("- with adequate writing style but that may be somewhat choppy, and");
                result.AppendLine("- that exhibits good organization with only minor transition or logical order problems.");
            }
            else
            {
                result.AppendLine("Description not defined.");
            }
            return result.ToString();
        }

        /// <summary>
        /// Covers LocatingInformation (id 2) at levels 3, 4 and 5 through an if/else-if chain. Only
        /// one branch runs per call.
        /// </summary>
        private static string GetLocatingInformationDescription(int level)
        {
            StringBuilder result = new StringBuilder();
            if (level == 3)
            {
                // Each block follows the same shape: intro paragraph, empty line, lead-in
                // sentence, empty line, bullets. Tracing level 3: four AppendLine(string) calls
                // and two AppendLine() calls give six line breaks in the result.
                result.AppendLine("Level 3 workplace graphics are elementary. They may be simple order forms, bar graphs, tables, flowcharts, maps, instrument gauges, or floor plans. At Level 3, employees use one graphic at a time.");
                result.AppendLine();
                result.AppendLine("When employees use Level 3 Locating Information skills on the job, they can:");
                result.AppendLine();
                result.AppendLine("- find one or two pieces of information in a graphic, and");
                result.AppendLine("- fill in one or two pieces of information that are missing from a graphic (for example, they might fill in a bill number on a form).");
            }
            else if (level == 4)
            {
                // The level-4 block repeats the level-3 shape with two more bullets, so its output
                // is longer but laid out the same way.
                result.AppendLine("Level 4 workplace graphics are straightforward. They may be basic order forms, diagrams, line graphs, tables, flowcharts, instrument gauges, or maps. At Level 4, employees may work with one or two graphics at a time.");
                result.AppendLine();
                result.AppendLine("When employees use Level 4 Locating Information skills on the job, they can use the skills described at Level 3, and they can:");
                result.AppendLine();
                result.AppendLine("- find several pieces of information in one or more graphics,");
                result.AppendLine("- understand how graphics are related to each other (for example, they might use a parts table and shipping ticket together),");
                result.AppendLine("- summarize information from one or more straightforward graphics (for example, they might find how many oak trees in an inventory table are taller than four feet),");
                result.AppendLine("- identify trends shown in one or more straightforward graphics (for example, they might use a line graph to find how sales of a product change from one month to another), and");
                result.AppendLine("- compare information and trends shown in one or more straightforward graphics.");
            }
            else if (level == 5)
            {
                result.AppendLine("Level 5 workplace graphics are complicated. The graphics are sometimes in a less common format (such as a threedimensional bar graph.) They may be detailed forms, tables, graphs, diagrams, maps, or instrument gauges. At Level 5, employees may work with one or more graphics at a time.");
                result.AppendLine();
                result.AppendLine("When employees use Level 5 Locating Information skills on the job, they can use the skills described at Levels 3 and 4, and they can:");
                result.AppendLine();
                result.AppendLine("- sort through distracting information (that is, information in a graphic that may not be useful for the current task),");
                result.AppendLine("- summarize information from one or more detailed graphics (for example, they might find the maple trees in an inventory table that are taller than four feet, are less than $50, and are in the sales region),");
                result.AppendLine("- identify trends shown in one or more detailed or complicated graphics (for example, they might use a detailed line graph to find how sales of five separate products changed from March to July), and");
                result.AppendLine("- compare information and trends from one or more complicated graphics.");
            }
            else
            {
                // Levels below 3 or above 5, such as 2 or 6, end here.
                result.AppendLine("Description not defined.");
            }
            return result.ToString();
        }

        /// <summary>
        /// Covers Teamwork at level 5 only. GetSkillDescription(3, 3) and (3, 4) both return the
        /// not-defined text.
        /// </summary>
        private static string GetTeamworkDescription(int level)
        {
            StringBuilder result = new StringBuilder();
            if (level == 5)
            {
                result.AppendLine("At Level 5, the work situations involve many subtle and competing problems, team goals and consequences are unclear, resources are limited, and/or team relationships are uncertain due to team members' competing concerns and needs.");
                result.AppendLine();
                result.AppendLine("When employees use Level 5 Teamwork skills on the job, they can:");
                result.AppendLine();
                // Here the reference to Levels 3 and 4 is one of the bullets rather than part of
                // the lead-in sentence. Those levels still have no text of their own in this
                // method.
                result.AppendLine("- use the skills described at Levels 3 and 4,");
                result.AppendLine("- exhibit good decision making and analyzing skills that indicate an ongoing process of identifying problems, proposing alternatives, examining the likely consequences of reasonable alternatives, selecting the best course of action, and monitoring the operation,");
                result.AppendLine("- delegate responsibility by weighing opinions and ideas and assigning responsibilities in ways that reflect the talents and needs of each team member,");
                result.AppendLine("- show leadership by both giving direction to other team members and taking direction from them as the situation demands,");
                result.AppendLine("- empower other team members by making each other responsible for reaching the goal and considering all points of view,");
                result.AppendLine("- display initiative by doing what is required and showing willingness to try new tasks or methods, and");
                result.AppendLine("- be properly assertive in explaining personal beliefs honestly and with sincerity.");
            }
            else
            {
                result.AppendLine("Description not defined.");
            }
            return result.ToString();
        }

        /// <summary>
        /// Covers AppliedTechnology at levels 3, 4 and 5. Each block has two bullet lists: the
        /// characteristics of the tasks, then what employees can do. Tracing level 3: twelve
        /// AppendLine(string) calls and three AppendLine() calls give fifteen line breaks.
        /// </summary>
        private static string GetAppliedTechnologyDescription(int level)
        {
            StringBuilder result = new StringBuilder();
            if (level == 3)
            {
                result.AppendLine("Level 3 tasks are straightforward because the situations include the following characteristics:");
                result.AppendLine();
                result.AppendLine("- they involve one simple system (such as a sprinkler) that generally has two to five components,");
                result.AppendLine("- they show clear physical symptoms and usually have only one variable,");
                result.AppendLine("- they include all the needed information, and");
                result.AppendLine("-they use only basic technical terms (such as loosen, temperature, and flow).");
                // This empty line separates the characteristics list from the lead-in for the
                // skills list; without it the two lists would run together as one.
                result.AppendLine();
                result.AppendLine("When employees use Level 3 Applied Technology skills on the job, they can:");
                result.AppendLine();
                result.AppendLine("- identify how basic tools (such as hammers and wrenches) work,");
                result.AppendLine("- identify how simple machine parts work (such as how turning a screw clockwise drives it into wood),");
                result.AppendLine("- apply basic principles to solve problems involving a simple system (for example, friction creates heat),");
                result.AppendLine("- solve basic problems (for example, using heat to loosen a metal nut stuck to a bolt or using a rubber washer to stop a leak at a hose connection),");
                result.AppendLine("- identify the clear physical symptom (such as an oil leak, a stopped shaft, or warm coils) that points to the potential source of a problem, and");
                result.AppendLine("- identify the best solution after getting rid of clearly unsuitable options");
            }
            else if (level == 4)
            {
                result.AppendLine("Level 4 tasks are moderately complex because the situations include the following characteristics:");
                result.AppendLine();
                result.AppendLine("- they can involve two or more simple systems that work together (such as a timer and sprinkler) or one moderately complex system (such as plumbing for a sink). These systems have up to ten components,");
                result.AppendLine("- they can involve one or two variables,");
                result.AppendLine("- they present all the information that is needed but may contain extra information, and");
                result.AppendLine("- they include less common technical terms that are defined (such as heat exchanger and circuit breaker).");
                result.AppendLine();
                result.AppendLine("When employees use Level 4 Applied Technology skills on the job, in addition to the skills at Level 3, they can:");
                result.AppendLine();
                result.AppendLine("- understand the operation of moderately complex tools (such as gear pullers) and diagnostic equipment (such as continuity testers),");
                result.AppendLine("- understand the operation of moderately complex machines and systems. These can include appliances, pulley-driven equipment, or piping systems that carry more than one fluid. For example, they can find the drive wheel shown on a diagram of a tape player,");
                result.AppendLine("- apply less obvious basic principles to solve problems within physical systems (moving air cools a warm object),");
                result.AppendLine("- solve moderate problems such as installing a valve to manage oil flow or using a block to improve the leverage of a pry bar,");
                result.AppendLine("- eliminate physical symptoms that do not point to the source of a problem by choosing which information is important and ignoring information that is clearly extra, an");
                result.AppendLine("- identify the best solution after getting rid of other unsuitable options.");
            }
            else if (level == 5)
            {
                result.AppendLine("Level 5 tasks can be moderately complex or of advanced difficulty because the situations include of the following characteristics:");
                result.AppendLine();
                result.AppendLine("- they can involve two or more simple tools or systems that affect each other or a complex system (such as the plumbing in a house) that includes several components (such as drains, hot and cold water lines, and valves). These systems perform somewhat complex operations and generally have more than ten components,");
                result.AppendLine("- they can involve two or three variables,");
                result.AppendLine("- they may require the use of technical knowledge (for example, condensing coils should be warm and evaporating coils should be cool) and often include extra information, and");
                result.AppendLine("- they use technical terms, which may be clearly defined or whose meaning may be implied in the context and illustrations.");
                result.AppendLine();
                result.AppendLine("When employees use Level 5 Applied Technology skills on the job, in addition to the skills at Levels 3 and 4, they can:");
                result.AppendLine();
                result.AppendLine("- understand the operation of moderately complex tools (such as cutting torches and drill presses) and diagnostic equipment (such as ohmmeters, micrometers, or thermometers) and choose the best tool for the task,");
                result.AppendLine("- understand the operation of complex machines and systems, such as gasoline engines, dishwashers, freezers, and building electrical systems,");
                result.AppendLine("- apply two or more principles of technology (within one area or in two or more areas) as they interact in moderately complex systems (heat from friction causes components to expand),");
                result.AppendLine("- solve moderate and advanced problems, such as how to change the speed of pulley-driven machines, protect electric circuits from overload, place fans in the best position, or find a problem in a hydraulic cylinder,");
                result.AppendLine("- eliminate physical symptoms that do not lead to the source of a problem by choosing which information is important and ignoring extra information. To do this, it is necessary to use clues to find the source of a problem. For example, the smell of hot rubber near a conveyor might indicate a loose drive belt, and");
                result.AppendLine("- identify the best solution after getting rid of other suitable options.");
            }
            else
            {
                result.AppendLine("Description not defined.");
            }
            return result.ToString();
        }

        /// <summary>
        /// Covers Observation at levels 3, 4 and 5. Each intro paragraph is a single literal, and
        /// AppendLine does not wrap it, so the paragraph comes out as one long line.
        /// </summary>
        private static string GetObservationDescription(int level)
        {
            StringBuilder result = new StringBuilder();
            if (level == 3)
            {
                result.AppendLine("At Level 3, employees watch a straightforward procedure and remember it. The task is performed at a slow pace, generally under the employees' control, and in a routine, predictable manner. There are no extra details or distractions. Obvious hints or reminders prompt employees that the task needs to be done, how and when it should be completed, and whether it is done correctly.");
                result.AppendLine();
                result.AppendLine("When employees use Level 3 Observation skills on the job, they can:");
                result.AppendLine();
                result.AppendLine("- pay attention to the basic parts of a straightforward procedure that is done at a slow pace,");
                result.AppendLine("- remember a few strongly prompted details,");
                result.AppendLine("- remember instructions and reminders that give them strong cues,");
                result.AppendLine("- remain focused on the important parts of a procedure shown without distractors or irrelevant information, and");
                result.AppendLine("- notice clear differences.");
            }
            else if (level == 4)
            {
                // The level-4 intro is again one literal, so it stays one output line however long
                // it is.
                result.AppendLine("At Level 4, employees pay attention to and remember a straightforward procedure that involves more than one part. The tasks are performed at a moderate pace, and some extra details and distractions are present. The procedure is normally routine and somewhat under the employees' control, but employees must watch for important details and use their judgment to decide which information to pay attention to. The employees' attention is directed toward important details.");
                result.AppendLine();
                result.AppendLine("When employees use Level 4 Observation skills on the job, they can use the skills described at Level 3 and they can:");
                result.AppendLine();
                result.AppendLine("- select and pay attention to parts of a straightforward procedure with some details that are hard to notice,");
                result.AppendLine("- pay attention to details that are shown at a moderate pace,");
                result.AppendLine("- remember a few important details that are reinforced,");
                result.AppendLine("- remain focused on the important details when there are some extra details or distractions, and");
                result.AppendLine("- notice less obvious differences.");
            }
            else if (level == 5)
            {
                // This paragraph is the longest single line the builders produce. Any wrapping is
                // left to whatever displays the string.
                result.AppendLine("At Level 5, employees pay attention to and remember work procedures that include several tasks that may occur at the same time and that may be outside of their control. The tasks, which are performed at a moderate pace, often interact with each other and may change from one situation to another. Several important details are presented, most of which are not strongly prompted. The employee must examine differences and figure out if the differences are important to note (for example, detect differences from standards and figure out if the differences are big enough to report). There are often several extra details or distractions that make it difficult for the employee to pay attention to the important points.");
                result.AppendLine();
                result.AppendLine("When employees use Level 5 Observation skills on the job, they can use the skills described at Levels 3 and 4 and they can:");
                result.AppendLine();
                result.AppendLine("- focus their attention on and remember several important details from a work procedure that includes several tasks that may occur at the same time and at a moderate pace,");
                result.AppendLine("- maintain attention to important details with little prompting,");
                result.AppendLine("- remember relevant aspects of the information presented,");
                result.AppendLine("- remember several important details about unfamiliar material,");
                result.AppendLine("- ignore irrelevant background information or distractions and pay attention only to important points,");
                result.AppendLine("- recognize several differences that are presented at the same time, and");
                result.AppendLine("- examine a subtle difference and decide whether or not it is acceptable.");
            }
            else
            {
                result.AppendLine("Description not defined.");
            }
            return result.ToString();
        }

        /// <summary>
        /// Reached from id 9, the last case in GetSkillDescription. It covers levels 4 and 5, so it
        /// overlaps Writing only at level 4.
        /// </summary>
        private static string GetBusinessWritingDescription(int level)
        {
            StringBuilder result = new StringBuilder();
            if (level == 4)
            {
                result.AppendLine("At Level 4, employees write responses that are clear, with almost no errors.");
                result.AppendLine();
                result.AppendLine("When employees have Level 4 Writing skills on the job, they produce writing:");
                result.AppendLine();
                result.AppendLine("- with all sentences complete and generally varied in length and complexity,");
                result.AppendLine("- with very few mechanical, grammatical, and/or word usage errors. These do not interfere with communication. Word usage is precise and varied,");
                result.AppendLine("- with style, tone, and language that are consistent with standard business English (the writing contains no rude or overly casual language),");
                result.AppendLine("- that is organized and maintains consistent focus. Transitions are effective, if not especially varied, and");
                result.AppendLine("- that has most of the ideas developed well with relevant supporting examples and details.");
            }
            else if (level == 5)
            {
                result.AppendLine("At Level 5, employees write responses that are clear, precise, and generally free of errors. The writing communicates in a professional, courteous manner.");
                result.AppendLine();
                result.AppendLine("When employees have Level 5 writing skills on the job, they produce writing:");
                result.AppendLine();
                result.AppendLine("- that uses complete sentences that are varied in length and complexity,");
                result.AppendLine("- with few or no errors in grammar and/or mechanics. Any errors present do not interfere with communication. They write with word usage that shows considerable precision and variety,");
                result.AppendLine("- with style, tone, and language that are consistent with standard business English (the writing contains no rude or overly casual language),");
                result.AppendLine("- that is smoothly organized and that maintains clear and consistent focus from beginning to end, -transitions are varied and effective, creating a seamless flow of ideas, and");
                result.AppendLine("- that has well-developed ideas elaborated on with relevant supporting examples and specific details. The writing shows insight, perception, and depth.");
            }
            else
            {
                // Levels other than 4 and 5, such as GetSkillDescription(9, 3), end here.
                result.AppendLine("Description not defined.");
            }
            // As in the other builders, the string is either one level's block or the fallback
            // line, and both end in a line break.
            return result.ToString();
        }
    }
}
