// The start: runs App2 on the stand-in phone (Stubs.Phone) with ./sdcard as its storage, one typed command a line.
var phone = new Stubs.Phone(typeof(App2.ThirdActivity).Assembly, "sdcard", System.Console.Out);
for (string line; (line = System.Console.ReadLine()) != null;)
    phone.Do(line);
